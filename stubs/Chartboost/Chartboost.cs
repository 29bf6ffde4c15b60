// Stand-in for the Chartboost SDK, written for this project from the calls the game makes
// (TGChartboost). It behaves like the SDK in test mode: a cache request reports cached, a show
// reports displayed and then dismissed and closed, a rewarded video also reports it completed.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public sealed class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	/// <summary>Why an impression failed; the stand-in never fails, so it names no error.</summary>
	public enum CBImpressionError { }

	public class CBSettings : ScriptableObject
	{
		string androidAppId, androidAppSecret;
		public void SetAndroidAppId(string id) { androidAppId = id; Debug.Log("Chartboost stand-in: SetAndroidAppId " + id); }
		public void SetAndroidAppSecret(string secret) { androidAppSecret = secret; Debug.Log("Chartboost stand-in: SetAndroidAppSecret"); }
	}

	public class Chartboost : MonoBehaviour
	{
#pragma warning disable 67 // the failure events are subscribed to by the game but never raised: the stand-in never fails
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation> didCacheInterstitial;
		public static event Action<CBLocation> didDisplayInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
#pragma warning restore 67
		public static event Action<CBLocation> didDismissRewardedVideo;
		public static event Action<CBLocation> didCloseRewardedVideo;
		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDisplayRewardedVideo;

		public static void setAutoCacheAds(bool autoCacheAds) { Debug.Log("Chartboost stand-in: setAutoCacheAds " + autoCacheAds); }

		public static void cacheInterstitial(CBLocation location)
		{
			Debug.Log("Chartboost stand-in: cacheInterstitial " + location);
			Later(1, () => didCacheInterstitial, location);
		}

		public static void showInterstitial(CBLocation location)
		{
			Debug.Log("Chartboost stand-in: showInterstitial " + location);
			Later(1, () => didDisplayInterstitial, location);
			Later(SdkStandIn.ShowFrames, () => didDismissInterstitial, location);
			Later(SdkStandIn.ShowFrames, () => didCloseInterstitial, location);
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			Debug.Log("Chartboost stand-in: cacheRewardedVideo " + location);
			Later(1, () => didCacheRewardedVideo, location);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			Debug.Log("Chartboost stand-in: showRewardedVideo " + location);
			Later(1, () => didDisplayRewardedVideo, location);
			SdkStandIn.Later(SdkStandIn.ShowFrames, () =>
			{
				foreach (Action<CBLocation, int> h in SdkStandIn.Live(didCompleteRewardedVideo))
					h(location, 1);
			});
			Later(SdkStandIn.ShowFrames, () => didDismissRewardedVideo, location);
			Later(SdkStandIn.ShowFrames, () => didCloseRewardedVideo, location);
		}

		/// <summary>Raises the event (read when due) on a later frame.</summary>
		static void Later(int frames, Func<Action<CBLocation>> handlers, CBLocation location)
		{
			SdkStandIn.Later(frames, () =>
			{
				foreach (Action<CBLocation> h in SdkStandIn.Live(handlers()))
					h(location);
			});
		}
	}
}
