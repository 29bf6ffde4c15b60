/*
 * Drives the booted game through its menu with typed commands and checks the aircraft bar, the
 * mission list, fuel, purchases and restore against scene objects, saved PlayerPrefs and the gas
 * balance. Each test begins with Play.Boot, which resets the game's statics and prefs, so no test
 * depends on another's state. Children and Shown read the scene hierarchy by object name. One test
 * points Resources.RootFolder at a trimmed copy and another changes the working directory, and
 * both put them back in finally blocks.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Returns the names of the object's direct children in hierarchy order, so list assertions
	/// also check order; a missing parent makes the .transform access throw because Play.Obj
	/// returns null.
	/// </summary>
	static List<string> Children(string parent)
	{
		List<string> names = new List<string>();
		foreach (Transform child in Play.Obj(parent).transform)
			names.Add(child.name);
		return names;
	}

	/// <summary>
	/// Tells whether the named child sprite is enabled; the menu's selected, owned and locked marks
	/// are checked this way, by the sprite's enabled flag rather than by the sprite's presence.
	/// </summary>
	static bool Shown(string parent, string child)
	{
		return Play.Obj(parent).transform.FindChild(child).GetComponent<UISprite>().enabled;
	}

	[Fact]
	public void The_bar_lists_pack_aircraft_remove_ads_and_restore_and_selecting_an_aircraft_shows_it_on_the_start_pad()
	{
		Play.Boot();
		// Order is part of the check: the pack first, then the six aircraft, then remove ads and
		// restore.
		Assert.Equal(new[] { "packall_button", "Bell47_button", "Bell206_button", "Bell407_button", "Apache_button", "Dolphin_button", "TG916_button", "removeads_button", "RestorePurchases_button" }, Children("MainBar"));
		Assert.True(Shown("Bell47_button", "SpriteSelected"));
		Assert.True(Shown("Bell47_button", "SpriteOwned"));
		Assert.True(Play.Obj("ButtonFlyNow").activeSelf);

		Play.Do("send Bell206_button OnClick", "wait 1");

		Assert.Equal("Bell 206", Play.Obj("LabelAircraftName").GetComponent<UILabel>().text);
		Assert.Equal("$0.99", Play.Obj("LabelPrice").GetComponent<UILabel>().text);
		// Bell206 is not owned on a fresh device, so a price is shown and the fly button is gone.
		Assert.Null(Play.Obj("ButtonFlyNow"));
		Assert.True(Shown("Bell206_button", "SpriteSelected"));
		Assert.False(Shown("Bell47_button", "SpriteSelected"));
		// The chosen model is reparented under the start pad's pivot at zero local offset, and the
		// choice is saved as "Bell206", the button name without its suffix.
		Assert.Same(Play.Obj("Helipad_Airport").transform.FindChild("PivotHelipad"), Play.Obj("BELL206").transform.parent);
		Assert.Equal(Vector3.zero, Play.Obj("BELL206").transform.localPosition);
		Assert.Equal("Bell206", PlayerPrefs.GetString(GameController.LAST_SELECTED_AIRCRAFT));
		Assert.Empty(Host.Errors);

		// A fade with no one to tell still clears the screen.
		ScreenFade.Fade(null, null);
		Play.Do("wait 1");
		Assert.Equal(0, Play.Find<ScreenFade>().currentGUITexture.color.a);
	}

	[Fact]
	public void The_mission_list_opens_the_first_mission_locks_the_rest_and_a_locked_one_opens_the_all_products_offer()
	{
		Play.Boot();
		// A fresh device lists ten mission rows for the default Bell47, each named aircraft_index.
		List<string> rows = Children("Missions");
		Assert.Equal(10, rows.Count);
		Assert.Equal("Bell47_0", rows[0]);
		Assert.False(Shown("Bell47_0", "Locker"));
		Assert.True(Shown("Bell47_3", "Locker"));
		Assert.Equal("Airport", Play.Obj("Bell47_0").transform.FindChild("LabelFrom").GetComponent<UILabel>().text);
		Assert.Equal("Hospital", Play.Obj("Bell47_0").transform.FindChild("LabelTo").GetComponent<UILabel>().text);

		// A locked mission can still be selected: the selection marker moves and its index 3 is
		// saved.
		Play.Do("send Bell47_3 OnClick");
		Assert.True(Shown("Bell47_3", "SpriteSelected"));
		Assert.False(Shown("Bell47_0", "SpriteSelected"));
		Assert.Equal(3, PlayerPrefs.GetInt(GameController.MISSION_INDEX));

		// Flying a locked mission opens the all-products offer instead of the refuel one, starts
		// no flight and spends no fuel, leaving 10.
		Play.Do("send ButtonFlyNow OnClick");
		Assert.NotNull(Play.Obj("Banner_all_products"));
		Assert.Null(Play.Obj("Banner_refuel"));
		Assert.Null(Play.Helicopter);
		Assert.Equal(10, Play.Fuel);
	}

	[Fact]
	public void An_aircraft_with_fewer_missions_lists_only_its_own_and_falls_back_to_its_first_mission()
	{
		// Copies every resource file into a new temp folder with the same relative paths, so files
		// can be deleted without touching the shared set.
		string folder = Path.Combine(Path.GetTempPath(), "resources-" + System.Guid.NewGuid());
		foreach (string file in Directory.GetFiles(Resources.RootFolder, "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(folder, Path.GetRelativePath(Resources.RootFolder, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		// Deleting Mission_05 to Mission_09 leaves Bell47 with missions 0 to 4.
		for (int i = 5; i < 10; i++)
			File.Delete(Path.Combine(folder, "Mission", "Bell47", "Mission_0" + i + ".txt"));
		Resources.RootFolder = folder;
		try
		{
			Play.Boot();
			// Mission 9 is picked on Bell206 first, so switching back to Bell47, which no longer
			// has a mission 9, must fall back to index 0.
			Play.Do("send Bell206_button OnClick", "wait 1", "send Bell206_9 OnClick", "send Bell47_button OnClick", "wait 1");
			Assert.Equal(new[] { "Bell47_0", "Bell47_1", "Bell47_2", "Bell47_3", "Bell47_4" }, Children("Missions"));
			Assert.Equal(0, PlayerPrefs.GetInt(GameController.MISSION_INDEX));
			Assert.True(Shown("Bell47_0", "SpriteSelected"));

			Play.FlyNow();
			Assert.Equal(Scenes.HelipadPositions[0], Play.Helicopter.transform.position);
			Assert.Empty(Host.Errors);
		}
		finally
		{
			// These run even when an assertion fails, so later boots do not read the trimmed copy.
			Resources.RootFolder = null;
			Directory.Delete(folder, true);
		}
	}

	[Fact]
	public void CreateMissions_writes_ten_missions_per_helicopter_that_loadMission_reads_back()
	{
		Play.Boot();
		string folder = Path.Combine(Path.GetTempPath(), "missions-" + System.Guid.NewGuid());
		Directory.CreateDirectory(folder);
		// createMissions writes under a relative Assets path, so the test moves into a temp folder
		// and moves back in finally.
		string before = Directory.GetCurrentDirectory();
		try
		{
			Directory.SetCurrentDirectory(folder);
			Play.Find<MissionCreator>().createMissions();
			// The fourth line holds the start pad after a five-character prefix and the fifth the
			// end pad after a three-character prefix; the start must be a known helipad and differ
			// from the end.
			string[] lines = File.ReadAllLines("Assets/Resources/Mission/Apache/Mission_09.txt");
			Assert.Equal(10, Directory.GetFiles("Assets/Resources/Mission/Bell47").Length);
			Assert.Equal("MISSION_TEXT=Apache mission", lines[0]);
			Assert.Contains(lines[3].Substring(5), Scenes.Helipads);
			Assert.NotEqual(lines[3].Substring(5), lines[4].Substring(3));
			Assert.Equal("ANGLE=RUNWAY_ANGLE", lines[7]);
		}
		finally
		{
			Directory.SetCurrentDirectory(before);
			Directory.Delete(folder, true);
		}
		// The working directory is restored and the written files deleted by now, so this reads
		// the shipped missions; index 10 is past the ten files per helicopter and gives null.
		Mission mission = MissionCreator.loadMission("Bell47", 0);
		Assert.Equal("Helipad_Airport", mission.aeroportoInicial);
		Assert.Equal("-999", mission.angle);
		Assert.Null(MissionCreator.loadMission("Bell47", 10));
	}

	[Fact]
	public void Fuel_starts_at_ten_a_flight_costs_one_and_with_none_left_fly_now_opens_the_refuel_offer()
	{
		Play.Boot();
		// The indicator's sprite carries the balance as two digits: Fuel_10 for 10, Fuel_09 for 9.
		Assert.Equal("Fuel_10", Play.Obj("FuelIndicator").GetComponent<UISprite>().spriteName);

		Play.Do("send ButtonFlyNow OnClick");
		Assert.Equal(9, Play.Fuel);
		Assert.Equal("Fuel_09", Play.Find<GameController>().fuelIndicator.spriteName);

		// Debiting the other 9 empties the tank; the test goes back through pause to the menu so
		// Fly Now is pressed from the menu again.
		Unibiller.DebitBalance(UnibillController.CURRENCY_GAS, 9);
		Play.Do("send ButtonPause OnClick", "send ButtonBackToMenu OnClick", "wait 1");
		Play.Do("send ButtonFlyNow OnClick");
		Assert.NotNull(Play.Obj("Banner_refuel"));
		Assert.Null(Play.Helicopter);
		Assert.Equal(0, Play.Fuel);

		// More Gas opens the refuel offer while a rewarded ad is ready.
		Play.Do("send OfferClose OnClick", "send ButtonMoreGas OnClick");
		Assert.True(PelroVex.isReadyRewarded());
		Assert.NotNull(Play.Obj("Banner_refuel"));
	}

	[Fact]
	public void Every_purchase_comes_back_unpaid_and_only_a_completed_one_owns_the_product()
	{
		Play.Boot();
		// The purchase is answered as failed and a restore is logged, yet nothing becomes owned
		// and Buy Now stays.
		Play.Do("send Bell206_button OnClick", "send ButtonBuyNow OnClick", "wait 0.5");
		Assert.Contains("Purchase failed: com.example.helisim.bell206", Play.Log);
		Assert.Contains("Transactions restored.", Play.Log);
		Assert.False(InAppManager.OwnProduct("Bell206"));
		Assert.NotNull(Play.Obj("ButtonBuyNow"));

		// Completing the purchase owns the aircraft after half a second, shows its owned sprite
		// and swaps Buy Now for Fly Now.
		Unibiller.CompletePurchaseForTest("com.example.helisim.bell206");
		Play.Do("wait 0.5");
		Assert.True(InAppManager.OwnProduct("Bell206"));
		Assert.True(Shown("Bell206_button", "SpriteOwned"));
		Assert.NotNull(Play.Obj("ButtonFlyNow"));

		Play.Do("send ButtonFlyNow OnClick");
		Assert.Equal(9, Play.Fuel);
		Play.Do("send ButtonPause OnClick", "send ButtonBackToMenu OnClick", "wait 1");
		// The pack owns every aircraft, refills 9 fuel to 10, turns ads off and unlocks missions;
		// after that Fly Now spends no fuel.
		Unibiller.CompletePurchaseForTest("com.example.helisim.packall");
		Play.Do("wait 0.5");
		Assert.True(InAppManager.OwnProduct("Apache"));
		Assert.True(InAppManager.OwnProduct("TG916"));
		Assert.Equal(10, Play.Fuel);
		Assert.False(PelroVex.ShouldShowAds());
		Assert.False(Shown("Bell206_5", "Locker"));

		Play.Do("send ButtonFlyNow OnClick");
		Assert.Equal(10, Play.Fuel);
	}

	[Fact]
	public void The_full_tank_fills_the_fuel_to_ten_and_restore_restores_nothing()
	{
		Play.Boot();
		// Fuel goes 10 - 7 = 3; the fuel purchase brings it back to 10, a full tank.
		Unibiller.DebitBalance(UnibillController.CURRENCY_GAS, 7);
		Unibiller.CompletePurchaseForTest("com.example.helisim.fuel");
		// Restore logs that it ran but grants no aircraft.
		Play.Do("send RestorePurchases_button OnClick", "wait 0.5");
		Assert.Equal(10, Play.Fuel);
		Assert.Equal("Fuel_10", Play.Find<GameController>().fuelIndicator.spriteName);
		Assert.False(InAppManager.OwnProduct("Bell206"));
		Assert.Contains("Transactions restored.", Play.Log);
	}
}
