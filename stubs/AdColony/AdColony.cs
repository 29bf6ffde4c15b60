// Stand-in for the AdColony SDK, written for this project from the calls the game makes
// (TGAdColony). It behaves like the SDK in test mode: configured zones become available, a video
// plays and finishes, a V4VC (rewarded) video grants its reward.
using System;
using UnityEngine;

public static class AdColony
{
	public static Action OnVideoStarted;
	public static Action<bool> OnVideoFinished;
	public static Action<bool, string, int> OnV4VCResult;
	public static Action<bool, string> OnAdAvailabilityChange;

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		Debug.Log("AdColony stand-in: Configure app " + appId + " zones " + string.Join(",", zoneIds));
		foreach (string zone in zoneIds)
			if (!string.IsNullOrEmpty(zone))
				Available(zone, 1);
	}

	public static void ShowVideoAd(string zoneId)
	{
		Debug.Log("AdColony stand-in: ShowVideoAd zone " + zoneId);
		Play(zoneId, false);
	}

	public static void OfferV4VC(bool showPopup, string zoneId)
	{
		Debug.Log("AdColony stand-in: OfferV4VC zone " + zoneId);
		Play(zoneId, true);
	}

	static void Play(string zoneId, bool rewarded)
	{
		SdkStandIn.Later(1, () => { if (OnVideoStarted != null) OnVideoStarted(); });
		SdkStandIn.Later(SdkStandIn.ShowFrames, () =>
		{
			if (rewarded && OnV4VCResult != null)
				OnV4VCResult(true, "reward", 1);
			if (OnVideoFinished != null)
				OnVideoFinished(true);
		});
		// The zone has its next video ready again after the close.
		Available(zoneId, SdkStandIn.ShowFrames + 1);
	}

	static void Available(string zoneId, int frames)
	{
		SdkStandIn.Later(frames, () => { if (OnAdAvailabilityChange != null) OnAdAvailabilityChange(true, zoneId); });
	}
}
