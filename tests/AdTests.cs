using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Helpers of the ad tests.</summary>
public static class Ads
{
	/// <summary>How many lines logged since the mark contain the text.</summary>
	public static int Count(int mark, string text) { return Play.Log.Skip(mark).Count(l => l.Contains(text)); }

	/// <summary>Every banner network was told to hide since the mark.</summary>
	public static void Hidden(int mark)
	{
		// One hide message per banner network: two AdMob units, AppLovin and MoPub. Each must
		// appear at least once, and a failure names the missing text.
		foreach (string hidden in new[] { "hide banner test-admob-banner", "hide banner test-admob-smart", "AppLovin stand-in: HideAd", "MoPub stand-in: showBanner False" })
			Assert.True(Count(mark, hidden) > 0, hidden);
	}

	/// <summary>The game is paused (time scale 0, audio paused), or running.</summary>
	public static void Paused(bool paused, string what = "")
	{
		// The check passes only if both signals agree: paused needs a time scale of exactly 0 and
		// AudioListener.pause set, and running needs neither. A failure reads like "[HEYZAP] -
		// VIDEO pauses".
		Assert.True(paused == (Time.timeScale == 0) && paused == AudioListener.pause, what + (paused ? " pauses" : " resumes"));
	}
}

public class AdTests
{
	[Fact]
	public void Mediation_takes_the_bundled_table_sets_up_every_network_and_shows_a_menu_banner_every_minute()
	{
		Play.Boot();

		Assert.True(PelroVex.mediationReady);
		Assert.Equal(Resources.Load<TextAsset>("ANDROID_DEFAULT_MEDIATION").text, PlayerPrefs.GetString("AD_CONFIG"));
		// The list has one entry fewer than NetworkType has values; the last test shows that
		// EMPTY_NETWORK is never in the list.
		Assert.Equal(Enum.GetValues(typeof(PelroVex.NetworkType)).Length - 1, PelroVex.NetworkList.Count);
		foreach (TGNetworkConfig c in PelroVex.NetworkList)
		{
			string name = c.network.ToString();
			// The expected group is derived from the name, and REWARDED is tested first:
			// UNITYADS_REWARDED gives GROUP_REWARDED, ADMOB_SMART gives GROUP_BANNER, and any
			// other name gives GROUP_INTERSTITIAL.
			Assert.Equal(name.Contains("REWARDED") ? "GROUP_REWARDED" : name.Contains("BANNER") || name.Contains("SMART") ? "GROUP_BANNER" : "GROUP_INTERSTITIAL", c.adType.ToString());
			Assert.True(PelroVex.NetworkIsReady(c), name + " is ready");
		}
		foreach (string setup in new[] { "AdColony stand-in: Configure app test-adcolony-app zones test-adcolony-rewarded,test-adcolony-interstitial",
			"AppLovin stand-in: SetSdkKey test-applovin-key", "Chartboost stand-in: SetAndroidAppId test-chartboost-app", "Google Mobile Ads stand-in: interstitial test-admob-interstitial",
			"Heyzap stand-in: start test-heyzap-publisher", "MoPub stand-in: createBanner test-mopub-banner", "Unity Ads stand-in: Initialize test-unityads-game" })
			Assert.True(Ads.Count(0, setup) > 0, setup);

		int mark = Play.Log.Count;
		// A minute in the menu logs exactly one ShowBanner event, and every banner network is also
		// told to hide within that minute.
		Play.Do("wait 60");
		Assert.Equal(1, Ads.Count(mark, "Google Analytics stand-in: event GameScene / ShowBanner / "));
		Ads.Hidden(mark);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Returning_to_the_menu_after_a_flight_shows_an_interstitial_that_pauses_the_game_at_most_once_in_ten_seconds()
	{
		Play.Boot();
		Play.Do("wait 6");
		Play.FlyNow();
		UnityEngine.Random.InitState(1); // picks a network whose show pauses (AppLovin's does not)
		int mark = Play.Log.Count;
		Play.Do("send ButtonPause OnClick", "send ButtonBackToMenu OnClick", "wait 0.2");
		// The game is paused 0.2 s after the return and running again one second later.
		Ads.Paused(true);
		Play.Do("wait 1");
		Ads.Paused(false);
		Assert.Equal(1, Ads.Count(mark, "event GameScene / ShowInterstitial / "));

		Play.FlyNow();
		Play.Do("send ButtonPause OnClick", "send ButtonBackToMenu OnClick", "wait 1");
		// A second return soon after the first shows nothing new. Only after the extra seven
		// seconds does a third return show a second interstitial.
		Assert.Equal(1, Ads.Count(mark, "event GameScene / ShowInterstitial / "));
		Play.Do("wait 7");
		Play.FlyNow();
		Play.Do("send ButtonPause OnClick", "send ButtonBackToMenu OnClick", "wait 1");
		Assert.Equal(2, Ads.Count(mark, "event GameScene / ShowInterstitial / "));
	}

	[Fact]
	public void A_banner_network_is_chosen_by_the_weight_of_its_range_and_one_that_failed_to_load_only_after_its_retry()
	{
		Play.Boot();
		UnityEngine.Random.InitState(1);
		int mark = Play.Log.Count;
		for (int i = 0; i < 400; i++)
			PelroVex.ShowBanner();
		// With seed 1 and 400 draws, the four ranges are centred on 160, 40, 100 and 100, that is
		// 40, 10, 25 and 25 percent.
		Assert.InRange(Ads.Count(mark, "/ ShowBanner / ADMOB_BANNER"), 130, 190);
		Assert.InRange(Ads.Count(mark, "/ ShowBanner / ADMOB_SMART"), 22, 58);
		Assert.InRange(Ads.Count(mark, "/ ShowBanner / APPLOVIN_BANNER"), 74, 126);
		Assert.InRange(Ads.Count(mark, "/ ShowBanner / MOPUB_BANNER"), 74, 126);

		// After a failed MoPub banner load, none of 100 draws may pick it. It is still not ready
		// at 59 s, but by 61 s its banner has been destroyed once and it is ready again, so the
		// retry falls between the two.
		Play.Do("send TGMoPubListener onAdFailedEvent");
		mark = Play.Log.Count;
		for (int i = 0; i < 100; i++)
			PelroVex.ShowBanner();
		Assert.Equal(0, Ads.Count(mark, "/ ShowBanner / MOPUB_BANNER"));
		Play.Do("wait 59");
		Assert.False(TGMoPub.isReadyBanner());
		Play.Do("wait 2");
		Assert.Equal(1, Ads.Count(mark, "MoPub stand-in: destroyBanner"));
		Assert.True(TGMoPub.isReadyBanner());
	}

	[Fact]
	public void The_ad_test_panel_shows_each_networks_ads_and_each_wrapper_pauses_resumes_and_rewards_as_its_sdk_reports()
	{
		Play.Boot();
		Play.Do("load Demo");
		foreach (string ad in new[] { "[UNITYADS] - INTERSTITIAL", "[CHARTBOOST] - INTERSTITIAL", "[ADCOLONY] - INTERSTITIAL", "[HEYZAP] - INTERSTITIAL", "[HEYZAP] - VIDEO",
			"[ADMOB] - INTERSTITIAL", "[MOPUB] - INTERSTITIAL", "[UNITYADS] - REWARDED", "[CHARTBOOST] - REWARDED", "[ADCOLONY] - REWARDED", "[HEYZAP] - REWARDED" })
		{
			Play.Do("gui " + ad, "wait 0.2");
			Ads.Paused(true, ad);
			Play.Do("wait 1");
			Ads.Paused(false, ad);
		}
		// Four of the eleven ads above are REWARDED ones; the Heyzap VIDEO and the interstitials
		// add no reward.
		Assert.Equal(4, PelroVex.GetRewardCount());

		// AppLovin's shows report "DISPLAYED...", which its wrapper takes for a banner: they do not pause.
		int mark = Play.Log.Count;
		Play.Do("gui [APPLOVIN] - INTERSTITIAL", "wait 0.2");
		Ads.Paused(false);
		Play.Do("gui [APPLOVIN] - REWARDED", "wait 1", "gui [PELROVEX] - INTERSTITIAL", "wait 1", "gui [PELROVEX] - REWARDED", "wait 1");
		// The AppLovin and PelroVex rewarded shows bring the count from 4 to 6. The mark-0 count
		// of "Refuel / Rewarded finished" below matches it.
		Assert.Equal(6, PelroVex.GetRewardCount());
		Assert.Contains("  gui RECEIVED REWARDED COMPLETED", Play.Show());
		Assert.Equal(1, Ads.Count(mark, "APPLOVIN HIDDENINTER"));
		Assert.Equal(1, Ads.Count(mark, "event Demo / ShowInterstitial / "));
		Assert.Equal(1, Ads.Count(mark, "event Demo / ShowRewarded / "));
		Assert.Equal(6, Ads.Count(0, "event Refuel / Rewarded finished"));

		Play.Do("gui [ADMOB] - BANNER", "gui [ADMOB] - SMART", "gui [APPLOVIN] - BANNER", "gui [MOPUB] - BANNER", "gui [PELROVEX] - BANNER");
		foreach (string shown in new[] { "show banner test-admob-banner", "show banner test-admob-smart", "AppLovin stand-in: ShowAd", "MoPub stand-in: showBanner True", "event Demo / ShowBanner / " })
			Assert.True(Ads.Count(mark, shown) > 0, shown);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void A_refused_or_early_closed_reward_gives_nothing_and_failed_loads_are_retried_a_minute_later()
	{
		Play.Boot();
		float fuel = Play.Fuel;
		// A rejected AppLovin reward and an AdColony result of false must give neither a reward
		// nor fuel. The two failed loads leave their networks not ready until the retry, which
		// comes between 59 and 61 s.
		Play.Do("send TGAppLovinListener onAppLovinEventReceived REWARDREJECTED", "send TGAppLovinListener onAppLovinEventReceived LOADFAILED",
			"send TGMoPubListener onInterstitialFailedEvent");
		AdColony.OnV4VCResult(false, "reward", 0);
		Assert.Equal(0, PelroVex.GetRewardCount());
		Assert.Equal(fuel, Play.Fuel);
		Assert.False(TGAppLoving.isReadyRewarded());
		Assert.False(TGMoPub.isReadyInterstitial());

		Play.Do("wait 59");
		Assert.False(TGAppLoving.isReadyRewarded() || TGMoPub.isReadyInterstitial());
		Play.Do("wait 2");
		Assert.True(TGAppLoving.isReadyRewarded() && TGMoPub.isReadyInterstitial());
	}

	[Fact]
	public void A_skipped_unity_ads_video_gives_no_fuel_and_a_watched_heyzap_one_reports_its_reward_once()
	{
		Play.Boot();
		float fuel = Play.Fuel;
		int mark = Play.Log.Count;
		UnityEngine.Random.InitState(4); // picks Unity Ads
		// The next Unity Ads show is skipped, so that video gives no fuel.
		UnityEngine.Advertisements.Advertisement.SkipNextShowForTest();
		Play.Do("send ButtonMoreGas OnClick", "send OfferWatchVideo OnClick", "wait 1");
		Assert.Equal(1, Ads.Count(mark, "/ ShowRewarded / UNITYADS_REWARDED"));
		Ads.Paused(false);
		Assert.Equal(fuel, Play.Fuel);

		UnityEngine.Random.InitState(2); // picks Heyzap
		Play.Do("send ButtonMoreGas OnClick", "send OfferWatchVideo OnClick", "wait 1");
		Assert.Equal(1, Ads.Count(mark, "/ ShowRewarded / HEYZAP_REWARDED"));
		Assert.Equal(fuel + 1, Play.Fuel);
		// The two lines since the mark cover both rewarded shows, the skipped one included.
		Assert.Equal(2, Ads.Count(mark, "PelroVex RewardedFinished"));
	}

	[Fact]
	public void After_the_remove_ads_purchase_banners_are_hidden_no_ad_shows_and_the_next_start_leaves_its_button_off_the_bar()
	{
		Play.Boot();
		Assert.NotNull(Play.Obj("removeads_button"));
		int mark = Play.Log.Count;
		// Within 0.1 s of the purchase, ads are turned off and every banner network is told to
		// hide.
		Unibiller.CompletePurchaseForTest("com.example.helisim.removeads");
		Play.Do("wait 0.1");
		Assert.False(PelroVex.ShouldShowAds());
		Ads.Hidden(mark);

		Play.Do("wait 6");
		Play.FlyNow();
		// This covers both ad paths, a return to the menu and the fuel video offer, plus a minute
		// of menu time. No Show event of any kind may be logged.
		Play.Do("send ButtonPause OnClick", "send ButtonBackToMenu OnClick", "wait 1", "send ButtonMoreGas OnClick", "send OfferWatchVideo OnClick", "wait 60");
		Assert.Equal(0, Ads.Count(mark, "Google Analytics stand-in: event GameScene / Show"));

		// The restart keeps the saved prefs, so the purchase persists: its button is gone but the
		// other pack button stays.
		Play.Boot(keepPrefs: true);
		Assert.Null(Play.Obj("removeads_button"));
		Assert.NotNull(Play.Obj("packall_button"));
	}

	[Fact]
	public void A_table_row_naming_no_network_is_dropped()
	{
		// The resources are copied to a fresh temp folder, so the table edit never touches the
		// real files.
		string root = Resources.RootFolder, copy = Path.Combine(Path.GetTempPath(), "resources-" + Guid.NewGuid());
		foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(copy, Path.GetRelativePath(root, file));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(file, to);
		}
		string table = Path.Combine(copy, "ANDROID_DEFAULT_MEDIATION.txt");
		// This inserts a row whose network name is misspelled. The replace matches only if that
		// row ends with "\n", and the assert below on AD_CONFIG confirms the insertion happened.
		File.WriteAllText(table, File.ReadAllText(table).Replace("GROUP_BANNER,0,none,none\n", "GROUP_BANNER,0,none,none\nADMOB_BANER,100,test-typo,none\n"));
		try
		{
			Resources.RootFolder = copy;
			Play.Boot();
		}
		finally
		{
			Resources.RootFolder = root;
			Directory.Delete(copy, true);
		}
		Assert.Contains("ADMOB_BANER", PlayerPrefs.GetString("AD_CONFIG"));
		// The count stays at 17, so the row was read into AD_CONFIG but dropped from the network
		// list.
		Assert.Equal(17, PelroVex.NetworkList.Count);
		Assert.DoesNotContain(PelroVex.NetworkList.Cast<TGNetworkConfig>(), c => c.network == PelroVex.NetworkType.EMPTY_NETWORK);
		Assert.Empty(Host.Errors);
	}
}
