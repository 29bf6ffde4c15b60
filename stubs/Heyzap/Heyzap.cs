// Stand-in for the Heyzap SDK, written for this project from the calls the game makes (TGHeyZap).
// It behaves like the SDK in test mode: a fetch reports "available", a show reports "show" and
// then "hide"; an incentivized show reports "incentivized_result_complete" before its "hide".
using System;
using UnityEngine;

public static class HeyzapAds
{
	public const int DISABLE_FIRST_AUTOMATIC_FETCH = 1;
	public const int DISABLE_MEDIATION = 2;

	public static void start(string publisherId, int options)
	{
		Debug.Log("Heyzap stand-in: start " + publisherId + " options " + options);
	}

	/// <summary>The ad life shared by the three ad kinds; send delivers a state to the kind's listener.</summary>
	internal static void Fetch(string kind, string tag, Action<string, string> send)
	{
		Debug.Log("Heyzap stand-in: fetch " + kind + " " + tag);
		SdkStandIn.Later(1, () => send("available", tag));
	}

	internal static void Show(string kind, string tag, bool incentivized, Action<string, string> send)
	{
		Debug.Log("Heyzap stand-in: show " + kind + " " + tag);
		SdkStandIn.Later(1, () => send("show", tag));
		if (incentivized)
			SdkStandIn.Later(SdkStandIn.ShowFrames, () => send("incentivized_result_complete", tag));
		SdkStandIn.Later(SdkStandIn.ShowFrames, () => send("hide", tag));
	}
}

public static class HZVideoAd
{
	public delegate void AdDisplayListener(string adState, string adTag);
	static AdDisplayListener listener;
	public static void setDisplayListener(AdDisplayListener l) { listener = l; }
	public static void fetch(string tag) { HeyzapAds.Fetch("video", tag, Send); }
	public static void show(string tag) { HeyzapAds.Show("video", tag, false, Send); }
	static void Send(string state, string tag) { if (listener != null) listener(state, tag); }
}

public static class HZInterstitialAd
{
	public delegate void AdDisplayListener(string adState, string adTag);
	static AdDisplayListener listener;
	public static void setDisplayListener(AdDisplayListener l) { listener = l; }
	public static void fetch(string tag) { HeyzapAds.Fetch("interstitial", tag, Send); }
	public static void show(string tag) { HeyzapAds.Show("interstitial", tag, false, Send); }
	static void Send(string state, string tag) { if (listener != null) listener(state, tag); }
}

public static class HZIncentivizedAd
{
	public delegate void AdDisplayListener(string adState, string adTag);
	static AdDisplayListener listener;
	public static void setDisplayListener(AdDisplayListener l) { listener = l; }
	public static void fetch(string tag) { HeyzapAds.Fetch("incentivized", tag, Send); }
	public static void show(string tag) { HeyzapAds.Show("incentivized", tag, true, Send); }
	static void Send(string state, string tag) { if (listener != null) listener(state, tag); }
}
