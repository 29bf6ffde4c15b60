// Stand-in for Unity Ads (UnityEngine.Advertisements), written for this project from the calls
// the game makes (TGUnityAds). It behaves like the SDK in test mode: supported, every zone ready
// once initialized, and a show finishes with ShowResult.Finished; only a test's own call makes the
// next show end skipped.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;
		static ShowResult nextResult = ShowResult.Finished;

		public static bool isSupported { get { return true; } }
		public static bool allowPrecache;

		public static void Initialize(string appId, bool testMode)
		{
			Debug.Log("Unity Ads stand-in: Initialize " + appId);
			initialized = true;
		}

		public static bool isReady(string zoneId) { return initialized; }

		/// <summary>ONLY TESTS CALL THIS. The next show ends with ShowResult.Skipped, as when the player
		/// skips the ad. The game and the start never call it; for them every show finishes.</summary>
		public static void SkipNextShowForTest()
		{
			Debug.Log("Unity Ads stand-in: the next show is skipped by a test");
			nextResult = ShowResult.Skipped;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("Unity Ads stand-in: Show zone " + zoneId);
			ShowResult result = nextResult;
			nextResult = ShowResult.Finished;
			SdkStandIn.Later(SdkStandIn.ShowFrames, () =>
			{
				if (options != null && options.resultCallback != null)
					options.resultCallback(result);
			});
		}
	}
}
