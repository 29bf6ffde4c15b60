/*
 * Wraps the Google Mobile Ads plugin for a standard banner, a smart banner and an interstitial,
 * all held in static fields. Setup only creates a persistent listener object; each setup call for
 * an ad then builds it, starts a load and subscribes its handlers, and the show, hide and reload
 * calls act on that ad only after this. Load events set the readiness flags, and close events
 * request the next ad. The interstitial pauses the game through PelroVex when opened and reports
 * back to PelroVex when closed or when the user leaves the app.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class TGGoogleAds : MonoBehaviour {
	public static bool initialized = false;
	public static string smartbanner_id;
	public static string interstitial_id;
	public static string banner_id;
	
	static bool _isReadyInterstitial = false;
	static bool _isReadyBanner = false;
	static bool _isReadySmart = false;

	static BannerView bannerView;
	static BannerView smartBannerView;
	static InterstitialAd interstitialView;
	static GameObject TGGoogleAdsListener;

	public static void Setup(){
		// All three ids must be set; the ads themselves are not created here, so SetupBanner,
		// SetupInterstitial and SetupSmartBanner must still be called.
		if(!initialized && smartbanner_id != null && interstitial_id != null && banner_id != null){
			initialized = true;
			TGGoogleAdsListener = new GameObject("TGGoogleAdsListener");
			DontDestroyOnLoad(TGGoogleAdsListener);
			TGGoogleAdsListener.AddComponent<TGGoogleAds>();
		}
	}

	public static void SetupBanner(){
		bannerView = new BannerView(banner_id, AdSize.Banner, AdPosition.Top);
		// Loads at once and hides the view, so the banner stays out of sight until ShowBanner is
		// called.
		reloadBanner();
		bannerView.Hide();
		bannerView.AdLoaded += BannerLoaded;
		bannerView.AdFailedToLoad += BannerFailedToLoad;
		bannerView.AdOpened += BannerOpened;
		bannerView.AdClosing += BannerClosing;
		bannerView.AdClosed += BannerClosed;
		bannerView.AdLeftApplication += BannerLeftApplication;
	}
	
	public static void SetupInterstitial(){
		// Calling this again replaces the stored interstitial with a new one and subscribes the
		// handlers to the new instance.
		interstitialView = new InterstitialAd(interstitial_id);
		reloadInterstitial();
		interstitialView.AdLoaded += InterstitialLoaded;
		interstitialView.AdFailedToLoad += InterstitialFailedToLoad;
		interstitialView.AdOpened += InterstitialOpened;
		interstitialView.AdClosing += InterstitialClosing;
		interstitialView.AdClosed += InterstitialClosed;
		interstitialView.AdLeftApplication += InterstitialLeftApplication;
	}

	public static void SetupSmartBanner(){
		smartBannerView = new BannerView(smartbanner_id, AdSize.SmartBanner, AdPosition.Top);
		reloadSmartBanner();
		smartBannerView.Hide();
		smartBannerView.AdLoaded += SmartLoaded;
		smartBannerView.AdFailedToLoad += SmartFailedToLoad;
		smartBannerView.AdOpened += SmartOpened;
		smartBannerView.AdClosing += SmartClosing;
		smartBannerView.AdClosed += SmartClosed;
		smartBannerView.AdLeftApplication += SmartLeftApplication;
	}

	void invokeReloadBanner(){
		reloadBanner();
	}
	
	void invokeReloadSmartBanner(){
		reloadSmartBanner();
	}

	void invokeReloadInterstitial(){
		reloadInterstitial();
	}
	
	/// <summary>
	/// Each reload asks for a fresh ad with a new request and does nothing if its view has not been
	/// created by the matching setup call.
	/// </summary>
	static void reloadSmartBanner(){
		if(smartBannerView != null){
			smartBannerView.LoadAd(CreateAdRequest());
		}
	}
	
	static void reloadBanner(){
		if(bannerView != null){
			bannerView.LoadAd(CreateAdRequest());
		}
	}
	
	static void reloadInterstitial(){
		if(interstitialView != null){
			interstitialView.LoadAd(CreateAdRequest());
		}
	}
	
	public static bool isReadyInterstitial(){
		return _isReadyInterstitial;
	}
	public static bool isReadyBanner(){
		return _isReadyBanner;
	}
	public static bool isReadySmart(){
		return _isReadySmart;
	}
	public static void ShowInterstitial(){
		// Requires SetupInterstitial to have run, since interstitialView is used directly. The
		// ready flag is cleared and the next interstitial is requested right after showing.
		_isReadyInterstitial = false;
		interstitialView.Show();
		reloadInterstitial();
	}

	public static void ShowSmartBanner(){
		if(smartBannerView != null){
			smartBannerView.Show();
		}
	}
	
	public static void ShowBanner(){
		if(bannerView != null){
			bannerView.Show();
		}
	}
	
	/// <summary>
	/// Hides both banner kinds together, skipping any that have not been created.
	/// </summary>
	public static void HideBanner(){
		if(bannerView != null){
			bannerView.Hide();
		}
		if(smartBannerView != null){
			smartBannerView.Hide();
		}
	}
		
	/// <summary>
	/// Every request is built the same way and marks the simulator and the listed devices as test
	/// devices.
	/// </summary>
	public static AdRequest CreateAdRequest() {
		return new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
				.AddTestDevice("TEST_DEVICE_ID_1")
				.AddTestDevice("TEST_DEVICE_ID_2")
				.AddTestDevice("TEST_DEVICE_ID_3")
				.Build();
	}
	#region BANNER listeners
	public static void BannerLoaded(object sender, System.EventArgs args){
		Debug.Log("PelroVex BannerLoaded event received.");
		// The banner flag stays true until a load fails; showing or closing the banner does not
		// clear it.
		_isReadyBanner = true;
	}
	
	public static void BannerFailedToLoad(object sender, AdFailedToLoadEventArgs args){
		_isReadyBanner = false;
		Debug.Log("PelroVex AdMob BannerFailedToLoad event received with message: " + args.Message);
	}
	
	public static void BannerOpened(object sender, System.EventArgs args){
		Debug.Log("PelroVex AdMob BannerOpened event received");
	}
	
	public static void BannerClosing(object sender, System.EventArgs args){
		Debug.Log("PelroVex AdMob BannerClosing event received");
	}
	
	public static void BannerClosed(object sender, System.EventArgs args){
		print("PelroVex AdMob BannerClosed event received");
		// A close starts a new banner load through reloadBanner.
		reloadBanner();
	}
	
	public static void BannerLeftApplication(object sender, System.EventArgs args){
		Debug.Log("PelroVex AdMob BannerLeftApplication event received");
	}
	#endregion
	#region SMART BANNER listeners
	public static void SmartLoaded(object sender, System.EventArgs args){
		Debug.Log("PelroVex AdMob SmartLoaded event received.");
		// Smart banner readiness is tracked apart from the standard banner and is read through
		// isReadySmart.
		_isReadySmart = true;
	}
	
	public static void SmartFailedToLoad(object sender, AdFailedToLoadEventArgs args){
		_isReadySmart = false;
		Debug.Log("PelroVex AdMob SmartFailedToLoad event received with message: " + args.Message);
	}
	
	public static void SmartOpened(object sender, System.EventArgs args){
		Debug.Log("PelroVex AdMob SmartOpened event received");
	}
	
	public static void SmartClosing(object sender, System.EventArgs args){
		Debug.Log("PelroVex AdMob SmartClosing event received");
	}
	
	public static void SmartClosed(object sender, System.EventArgs args){
		Debug.Log("PelroVex AdMob SmartClosed event received");
		// A close starts a new smart banner load, as for the standard banner.
		reloadSmartBanner();
	}
	
	public static void SmartLeftApplication(object sender, System.EventArgs args){
		Debug.Log("PelroVex AdMob SmartLeftApplication event received");
	}
	#endregion
	#region INTERSTITIAL listeners
	public static void InterstitialLoaded(object sender, System.EventArgs args){
		Debug.Log("PelroVex AdMob HandleInterstitialLoaded event received.");
		// Set here and cleared by ShowInterstitial or a failed load; no retry follows a failure,
		// so the next load starts only from a show, a close or another SetupInterstitial call.
		_isReadyInterstitial = true;
	}
	
	public static void InterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args){
		Debug.Log("PelroVex AdMob HandleInterstitialFailedToLoad event received with message: " + args.Message);
		_isReadyInterstitial = false;
	}
	
	public static void InterstitialOpened(object sender, System.EventArgs args){
		Debug.Log("PelroVex AdMob HandleInterstitialOpened event received");
		PelroVex.PauseGame();
	}
	
	public static void InterstitialClosing(object sender, System.EventArgs args){
		Debug.Log("PelroVex AdMob HandleInterstitialClosing event received");
	}
	
	public static void InterstitialClosed(object sender, System.EventArgs args){
		Debug.Log("PelroVex AdMob HandleInterstitialClosed event received");
		// Reports the end to PelroVex, then starts loading the next interstitial.
		PelroVex.InterstitialFinished();
		reloadInterstitial();
	}
	
	public static void InterstitialLeftApplication(object sender, System.EventArgs args){
		Debug.Log("PelroVex AdMob HandleInterstitialLeftApplication event received");
		// Leaving the app also counts as finished, so PelroVex.InterstitialFinished can run twice
		// for one ad if that ad is later closed.
		PelroVex.InterstitialFinished();
	}
	#endregion
}
