/*
 * Opens the offer panel through More Gas and InAppManager.ShowSale and checks which banner it
 * shows and what its buy, watch-video and close buttons do to fuel, the log and the reward count.
 * Offer reads the panel's Banner_ sprites, so the assertions name offers without that prefix.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OfferTests
{
	/// <summary>The banners the open offer panel shows, or null when it is closed.</summary>
	static string Offer()
	{
		GameObject panel = Play.Obj("OfferPanel");
		// Joins the names after the seven-character Banner_ prefix with commas; a closed panel
		// gives null, not an empty string.
		return panel == null ? null : string.Join(",", panel.GetComponentsInChildren<UISprite>().Where(s => s.name.StartsWith("Banner_")).Select(s => s.name.Substring(7)));
	}

	[Fact]
	public void More_gas_opens_the_refuel_offer_whose_buttons_buy_unpaid_watch_a_rewarded_ad_for_one_fuel_or_close()
	{
		Play.Boot();
		float fuel = Play.Fuel;
		Play.Do("send ButtonMoreGas OnClick");
		Assert.Equal("refuel", Offer());
		Play.Do("send OfferClose OnClick");
		Assert.Null(Offer());

		// Counting log lines from this mark keeps boot messages out of the Ads.Count checks.
		int mark = Play.Log.Count;
		Play.Do("send ButtonMoreGas OnClick", "send OfferBuyNow OnClick", "wait 0.1");
		Assert.Null(Offer());
		// Buy Now closes the panel, the purchase comes back unpaid and fuel stays as it was.
		Assert.Equal(1, Ads.Count(mark, "initiatePurchase com.example.helisim.fuel, answered unpaid"));
		Assert.Equal(fuel, Play.Fuel);

		UnityEngine.Random.InitState(2); // picks a network whose show pauses (AppLovin's does not)
		Play.Do("send ButtonMoreGas OnClick", "send OfferWatchVideo OnClick", "wait 0.2");
		Assert.Null(Offer());
		Ads.Paused(true);
		Play.Do("wait 1");
		Ads.Paused(false);
		Assert.Equal(fuel + 1, Play.Fuel);
		Assert.Equal(1, PelroVex.GetRewardCount());
		Assert.Equal(1, Ads.Count(mark, "event GameScene / ShowRewarded / "));
		Assert.Equal(1, Ads.Count(mark, "event Refuel / Rewarded finished"));
	}

	[Fact]
	public void Sales_rotate_through_the_offers_and_skip_products_already_owned()
	{
		Play.Boot();
		string[] offers = { "all_products", "apache", "bell206", "bell407", "dolphin", "tg916", "remove_ads", "refuel" };
		for (int i = 0; i < offers.Length; i++)
		{
			InAppManager.ShowSale(i);
			Assert.Equal(offers[i], Offer());
			Play.Do("send OfferClose OnClick");
		}

		Unibiller.CompletePurchaseForTest("com.example.helisim.apache");
		Unibiller.CompletePurchaseForTest("com.example.helisim.removeads");
		Play.Do("wait 0.1");
		// With apache and remove ads owned, their sales, indices 1 and 6, open nothing.
		InAppManager.ShowSale(1);
		InAppManager.ShowSale(6);
		Assert.Null(Offer());

		// The counted sale shows nothing twice, then one offer a call in turn.
		foreach (string offer in new[] { null, null, "all_products", null, "bell206" })
		{
			// The panel is closed after every call, so a null result means this call opened
			// nothing.
			InAppManager.ShowSale();
			Assert.Equal(offer, Offer());
			Play.Do("send OfferClose OnClick");
		}
	}
}
