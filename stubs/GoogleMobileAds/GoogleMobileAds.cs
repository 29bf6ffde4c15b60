// Stand-in for the Google Mobile Ads SDK, written for this project from the calls the game makes
// (TGGoogleAds and its internal GoogleMobileAdsClientFactory). It behaves like the SDK in test
// mode: a load reports loaded, an interstitial show reports opened and then closing and closed.
// BannerView and InterstitialAd build their Android client themselves (the game's factory is
// internal to its own assembly) and act as its listener.
using System;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Android;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top }

	public sealed class AdSize
	{
		public static readonly AdSize Banner = new AdSize("Banner");
		public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
		readonly string name;
		AdSize(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";
		readonly List<string> testDevices;
		AdRequest(List<string> testDevices) { this.testDevices = testDevices; }

		public class Builder
		{
			readonly List<string> testDevices = new List<string>();
			public Builder AddTestDevice(string deviceId) { testDevices.Add(deviceId); return this; }
			public AdRequest Build() { return new AdRequest(new List<string>(testDevices)); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class BannerView : IAdListener
	{
		readonly IGoogleMobileAdsBannerClient client;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
#pragma warning disable 67 // subscribed to by the game, never raised: the stand-in neither fails nor is clicked
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdLeftApplication;
#pragma warning restore 67

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			client = new AndroidBannerClient(this);
			client.CreateBannerView(adUnitId, adSize, position);
		}

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public void Show() { client.ShowBannerView(); }
		public void Hide() { client.HideBannerView(); }

		void IAdListener.FireAdLoaded() { if (AdLoaded != null) AdLoaded(this, EventArgs.Empty); }
		void IAdListener.FireAdOpened() { if (AdOpened != null) AdOpened(this, EventArgs.Empty); }
		void IAdListener.FireAdClosing() { if (AdClosing != null) AdClosing(this, EventArgs.Empty); }
		void IAdListener.FireAdClosed() { if (AdClosed != null) AdClosed(this, EventArgs.Empty); }
	}

	public class InterstitialAd : IAdListener
	{
		readonly IGoogleMobileAdsInterstitialClient client;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
#pragma warning disable 67 // subscribed to by the game, never raised: the stand-in neither fails nor is clicked
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdLeftApplication;
#pragma warning restore 67

		public InterstitialAd(string adUnitId)
		{
			client = new AndroidInterstitialClient(this);
			client.CreateInterstitialAd(adUnitId);
		}

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public void Show() { client.ShowInterstitial(); }

		void IAdListener.FireAdLoaded() { if (AdLoaded != null) AdLoaded(this, EventArgs.Empty); }
		void IAdListener.FireAdOpened() { if (AdOpened != null) AdOpened(this, EventArgs.Empty); }
		void IAdListener.FireAdClosing() { if (AdClosing != null) AdClosing(this, EventArgs.Empty); }
		void IAdListener.FireAdClosed() { if (AdClosed != null) AdClosed(this, EventArgs.Empty); }
	}
}

namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;

	/// <summary>What a client reports to its ad.</summary>
	public interface IAdListener
	{
		void FireAdLoaded();
		void FireAdOpened();
		void FireAdClosing();
		void FireAdClosed();
	}

	public interface IGoogleMobileAdsBannerClient
	{
		void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);
		void LoadAd(AdRequest request);
		void ShowBannerView();
		void HideBannerView();
	}

	public interface IGoogleMobileAdsInterstitialClient
	{
		void CreateInterstitialAd(string adUnitId);
		void LoadAd(AdRequest request);
		void ShowInterstitial();
	}
}

namespace GoogleMobileAds.Android
{
	using GoogleMobileAds.Api;

	public class AndroidBannerClient : IGoogleMobileAdsBannerClient
	{
		readonly IAdListener listener;
		string adUnitId;

		public AndroidBannerClient(IAdListener listener) { this.listener = listener; }

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			Debug.Log("Google Mobile Ads stand-in: banner " + adUnitId + " " + adSize + " " + position);
		}

		/// <summary>
		/// The request and its test devices are ignored and the load always succeeds one frame
		/// later, while the real SDK sends the request to its ad server and can raise
		/// AdFailedToLoad.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			Debug.Log("Google Mobile Ads stand-in: load banner " + adUnitId);
			SdkStandIn.Later(1, listener.FireAdLoaded);
		}

		/// <summary>
		/// Both only log; no banner is drawn or removed on screen, unlike the real SDK, where
		/// ShowBannerView makes the loaded banner visible and HideBannerView hides it.
		/// </summary>
		public void ShowBannerView() { Debug.Log("Google Mobile Ads stand-in: show banner " + adUnitId); }
		public void HideBannerView() { Debug.Log("Google Mobile Ads stand-in: hide banner " + adUnitId); }
	}

	public class AndroidInterstitialClient : IGoogleMobileAdsInterstitialClient
	{
		readonly IAdListener listener;
		string adUnitId;

		public AndroidInterstitialClient(IAdListener listener) { this.listener = listener; }

		public void CreateInterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
			Debug.Log("Google Mobile Ads stand-in: interstitial " + adUnitId);
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("Google Mobile Ads stand-in: load interstitial " + adUnitId);
			SdkStandIn.Later(1, listener.FireAdLoaded);
		}

		/// <summary>
		/// Nothing is shown and no earlier LoadAd is required: opened follows one frame later in
		/// any case, while the real SDK shows an interstitial only once one has loaded.
		/// </summary>
		public void ShowInterstitial()
		{
			Debug.Log("Google Mobile Ads stand-in: show interstitial " + adUnitId);
			SdkStandIn.Later(1, listener.FireAdOpened);
			SdkStandIn.Later(SdkStandIn.ShowFrames, listener.FireAdClosing);
			SdkStandIn.Later(SdkStandIn.ShowFrames, listener.FireAdClosed);
		}
	}
}
