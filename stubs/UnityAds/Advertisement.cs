// Stand-in for Unity Ads (UnityEngine.Advertisements), written for this project from the calls
// the game makes (TGUnityAds). It behaves like the SDK in test mode: supported, every zone ready
// once initialized, and a show finishes with ShowResult.Finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static bool isSupported { get { return true; } }
		public static bool allowPrecache;

		public static void Initialize(string appId, bool testMode)
		{
			Debug.Log("Unity Ads stand-in: Initialize " + appId);
			initialized = true;
		}

		public static bool isReady(string zoneId) { return initialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("Unity Ads stand-in: Show zone " + zoneId);
			SdkStandIn.Later(SdkStandIn.ShowFrames, () =>
			{
				if (options != null && options.resultCallback != null)
					options.resultCallback(ShowResult.Finished);
			});
		}
	}
}
