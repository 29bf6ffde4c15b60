/*
 * Checks that choosing a livery sets the texture of the aircraft's body material and saves the
 * choice, so a new start can restore it. Restart begins the player anew, which lets the second
 * half see only the earlier choices that were saved. Body finds each material by name for the
 * checks.
 */
using System;
using UnityEngine;
using Xunit;

public class LiveryTests
{
	/// <summary>
	/// Finds the body material named aircraft + "_Body" in the controller's material list.
	/// </summary>
	static Material Body(string aircraft) { return Array.Find(Play.Find<CustomAircraftController>().listOfAircraftMaterial, m => m.name == aircraft + "_Body"); }

	/// <summary>A new start of the player that keeps the saved settings.</summary>
	static void Restart()
	{
		Host.Reset();
		Scenes.Register();
		Host.Start("Splash");
		Host.Frame();
	}

	[Fact]
	public void A_chosen_livery_goes_on_the_aircraft_material_and_comes_back_at_the_next_start()
	{
		Play.Start();
		Host.Frame();
		CustomAircraft bell47 = CustomAircraftController.GetCustomAircraft("Bell47");
		Assert.Equal(new[] { "Red", "Blue" }, bell47.listOfLabels);
		Assert.Equal(4, Resources.Load<Texture2D>(bell47.listOfLiveryIcons[1]).width);

		CustomAircraftController.ChangeAircraftTexture("Bell206", 1);
		CustomAircraftController.ChangeAircraftTexture("Bell47", 1);
		CustomAircraftController.ChangeAircraftTexture("Bell47", 0);
		// The last choice for each aircraft wins: index 1 on one aircraft, and 0 on the other
		// after it was set to 1.
		Assert.Equal("Bell206_News", Body("Bell206").mainTexture.name);
		Assert.Equal("Bell47_Red", Body("Bell47").mainTexture.name);

		Restart();
		// After a restart the material has no texture until RestoreSavedAircraftsTexture reapplies
		// the saved choices. An aircraft that was never changed keeps none.
		Assert.Null(Body("Bell47").mainTexture);
		CustomAircraftController.RestoreSavedAircraftsTexture();
		Assert.Equal("Bell206_News", Body("Bell206").mainTexture.name);
		Assert.Equal("Bell47_Red", Body("Bell47").mainTexture.name);
		Assert.Null(Body("Apache").mainTexture);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void An_aircraft_without_material_changes_nothing_and_the_texture_buffer_holds_blank_placeholders()
	{
		Play.Start();
		Host.Frame();
		CustomAircraftController custom = Play.Find<CustomAircraftController>();
		Material bell206 = Body("Bell206");
		custom.listOfAircraftMaterial = new[] { Body("Bell47") };
		CustomAircraftController.ChangeAircraftTexture("Bell206", 0);
		// With its material removed from the list, the change logs an error, leaves the old
		// material's texture alone and saves no key.
		Assert.Equal(new[] { "Error: No material found for aircraft Bell206" }, Host.Errors);
		Assert.Null(bell206.mainTexture);
		Assert.False(PlayerPrefs.HasKey("SAVED_TEXTUREBell206"));

		Texture2D[] first = CustomAircraftController.CreateTextureBuffer(2);
		Texture2D[] buffer = CustomAircraftController.CreateTextureBuffer(3);
		Assert.Equal(3, buffer.Length);
		// Each call builds new 1 by 1 clamped placeholders, none of them shared with an earlier
		// buffer.
		Assert.All(buffer, t => Assert.True(t.width == 1 && t.height == 1 && t.wrapMode == TextureWrapMode.Clamp && Array.IndexOf(first, t) < 0));
	}
}
