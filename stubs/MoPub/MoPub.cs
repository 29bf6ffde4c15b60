// Stand-in for the MoPub SDK, written for this project from the calls the game makes (TGMoPub).
// It behaves like the SDK in test mode: a banner or interstitial request reports loaded, an
// interstitial show ends with dismissed.
using System;
using UnityEngine;

public enum MoPubAdPosition { TopCenter }

public static class MoPub
{
	/// <summary>Height in points of the banner the stand-in "loads".</summary>
	const float BannerHeight = 50;

	public static void enableLocationSupport(bool shouldUseLocation) { Debug.Log("MoPub stand-in: enableLocationSupport " + shouldUseLocation); }

	public static void createBanner(string adUnitId, MoPubAdPosition position)
	{
		Debug.Log("MoPub stand-in: createBanner " + adUnitId + " " + position);
		SdkStandIn.Later(1, () => MoPubManager.AdLoaded(BannerHeight));
	}

	public static void destroyBanner() { Debug.Log("MoPub stand-in: destroyBanner"); }
	public static void showBanner(bool shouldShow) { Debug.Log("MoPub stand-in: showBanner " + shouldShow); }

	public static void requestInterstitialAd(string adUnitId, string keywords)
	{
		Debug.Log("MoPub stand-in: requestInterstitialAd " + adUnitId);
		SdkStandIn.Later(1, () => MoPubManager.InterstitialLoaded());
	}

	public static void showInterstitialAd(string adUnitId)
	{
		Debug.Log("MoPub stand-in: showInterstitialAd " + adUnitId);
		SdkStandIn.Later(SdkStandIn.ShowFrames, () => MoPubManager.InterstitialDismissed());
	}
}

public static class MoPubManager
{
	public static event Action<float> onAdLoadedEvent;
	public static event Action onInterstitialLoadedEvent;
	public static event Action onInterstitialDismissedEvent;
#pragma warning disable 67 // subscribed to by the game, never raised: the stand-in never fails
	public static event Action onAdFailedEvent;
	public static event Action onInterstitialFailedEvent;
#pragma warning restore 67

	internal static void AdLoaded(float height) { foreach (Action<float> h in SdkStandIn.Live(onAdLoadedEvent)) h(height); }
	internal static void InterstitialLoaded() { foreach (Action h in SdkStandIn.Live(onInterstitialLoadedEvent)) h(); }
	internal static void InterstitialDismissed() { foreach (Action h in SdkStandIn.Live(onInterstitialDismissedEvent)) h(); }
}
