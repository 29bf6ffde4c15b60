using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;

public class PelroVex : MonoBehaviour {

	public enum AdType { 
		EMPTY_ADTYPE, GROUP_BANNER, GROUP_INTERSTITIAL, GROUP_REWARDED
	};

	public enum NetworkType { 
		EMPTY_NETWORK, ADCOLONY_INTERSTITIAL, ADCOLONY_REWARDED, ADMOB_BANNER, ADMOB_INTERSTITIAL, ADMOB_SMART, APPLOVIN_BANNER, APPLOVIN_INTERSTITIAL, APPLOVIN_REWARDED, CHARTBOOST_INTERSTITIAL, CHARTBOOST_REWARDED, HEYZAP_INTERSTITIAL, HEYZAP_REWARDED, HEYZAP_VIDEO, MOPUB_BANNER, MOPUB_INTERSTITIAL, UNITYADS_REWARDED, UNITYADS_VIDEO
	};

	public static ArrayList NetworkList = new ArrayList();
	public static bool mediationReady = false;
	static string URL = "http://mediation.example/config/";

	static string REWARDED_COUNT = "REWARDED_COUNT";
	static string REMOVE_ADS_PURCHASED = "REMOVE_ADS_PURCHASED";
	static string AD_CONFIG = "AD_CONFIG";
	static float lastInterstitialTime = 0;
	static int[] networkRandomPosition = new int[100];
	
	public static event System.Action onRewardedFinish;
	static GoogleAnalyticsV3 googleAnalytics;
	
	static string APP_BUNDLE;

	#if UNITY_ANDROID
	static string PLATFORM = "ANDROID";
	#endif

	#if UNITY_IPHONE
	static string PLATFORM = "IPHONE";
	#endif

	void Awake() {
		Unibiller.onPurchaseCompleteEvent += onPurchaseCompleteEvent;
		googleAnalytics = gameObject.AddComponent<GoogleAnalyticsV3> ();
		APP_BUNDLE = PublishSettingsController.publishingPlatform.bundleID;
		
		//  Copy the same code from Website (Google Account Managment)
		string GOOGLE_ANALYTICS_CODE = PublishSettingsController.publishingPlatform.googleAnalyticsTrackingCode;
		googleAnalytics.androidTrackingCode = GOOGLE_ANALYTICS_CODE;
		googleAnalytics.IOSTrackingCode = GOOGLE_ANALYTICS_CODE;
		googleAnalytics.otherTrackingCode = GOOGLE_ANALYTICS_CODE;
		
		googleAnalytics.bundleVersion = PublishSettingsController.publishingPlatform.applicationVersion;
		googleAnalytics.bundleIdentifier = APP_BUNDLE;
		googleAnalytics.productName = PublishSettingsController.publishingPlatform.applicationName;
		
		googleAnalytics.StartSession();
		
		// Every 6 hours updates mediation configuration
		if(ShouldShowAds() ) {
			InvokeRepeating("DownloadCSV", 0, 21600);
		}
		DontDestroyOnLoad (gameObject);
	}

	public static int GetRewardCount() {
		return PlayerPrefs.GetInt(REWARDED_COUNT);
	}

	public static void AddRewardCount( int qtd ) {
		int val = GetRewardCount() + qtd;
		PlayerPrefs.SetInt(REWARDED_COUNT, val );
		PlayerPrefs.Save ();
	}

	public static void PurchaseRemoveAds() {
		PlayerPrefs.SetInt(REMOVE_ADS_PURCHASED, 1 );
		PlayerPrefs.Save ();
		HideBanner ();
	}

	public static bool ShouldShowAds() {
		return ( PlayerPrefs.GetInt(REMOVE_ADS_PURCHASED) == 1 ) ? false : true;
	}

	public static void RewardedFinished( bool earnedRewarded ) {
		Debug.Log("PelroVex RewardedFinished");
		ResumeGame ();
		if( earnedRewarded ) {
			PelroVex.AddRewardCount(1);
			if(onRewardedFinish != null) {
				Debug.Log("PelroVex CALLING DELEGATE --> onRewardedFinished");
				onRewardedFinish();
				GAsendFuelEvent();
			}
		}
	}

	void DownloadCSV() {
		StartCoroutine("DownloadCSVAll");
	}

	void LoadDefaultCSV() {
		#if UNITY_ANDROID
		string resource_name = "ANDROID_DEFAULT_MEDIATION";
		#endif
		
		#if UNITY_IPHONE
		string resource_name = "IPHONE_DEFAULT_MEDIATION";
		#endif
		
		string platformMediationConfig = ((TextAsset)Resources.Load(resource_name, typeof(TextAsset))).text;
		PlayerPrefs.SetString (AD_CONFIG, platformMediationConfig);
		PlayerPrefs.Save ();
	}

	IEnumerator DownloadCSVAll() {
		string url = URL + PLATFORM + "/" + APP_BUNDLE + "/_All.txt";
		WWW www = new WWW(url);
		if(www != null) {
			yield return www;
			if( www != null && www.text != null && www.text.Length > 0) {
				PlayerPrefs.SetString (AD_CONFIG, www.text);
				PlayerPrefs.Save ();
			} else {
				LoadDefaultCSV();
			} 
		} else {
			LoadDefaultCSV();
		}
		StartNetworks ();
		yield return null;
	}

	void StartNetworks() {
		ProcessCSV ();
		foreach (TGNetworkConfig networkConfig in NetworkList ) {
			switch( networkConfig.network ) {
			case NetworkType.UNITYADS_REWARDED:
				TGUnityAds.rewarded_zone_id = networkConfig.zoneid;
				TGUnityAds.app_id = networkConfig.appid;
				TGUnityAds.Setup();
				break;
			case NetworkType.UNITYADS_VIDEO:
				TGUnityAds.interstitial_zone_id = networkConfig.zoneid;
				TGUnityAds.app_id = networkConfig.appid;
				TGUnityAds.Setup();
				break;
			case NetworkType.APPLOVIN_BANNER:
				TGAppLoving.app_id = networkConfig.appid;
				TGAppLoving.Setup();
				if(networkConfig.range>0) TGAppLoving.SetupBanner();
				break;
			case NetworkType.APPLOVIN_INTERSTITIAL:
				TGAppLoving.app_id = networkConfig.appid;
				TGAppLoving.Setup();
				if(networkConfig.range>0) TGAppLoving.SetupInterstitial();
				break;
			case NetworkType.APPLOVIN_REWARDED:
				TGAppLoving.app_id = networkConfig.appid;
				TGAppLoving.Setup();
				if(networkConfig.range>0) TGAppLoving.SetupRewarded();
				break;
			case NetworkType.ADMOB_BANNER:
				TGGoogleAds.banner_id = networkConfig.appid;
				TGGoogleAds.Setup();
				if(networkConfig.range>0) TGGoogleAds.SetupBanner();
				break;
			case NetworkType.ADMOB_SMART:
				TGGoogleAds.smartbanner_id = networkConfig.appid;
				TGGoogleAds.Setup();
				if(networkConfig.range>0) TGGoogleAds.SetupSmartBanner();
				break;
			case NetworkType.ADMOB_INTERSTITIAL:
				TGGoogleAds.interstitial_id = networkConfig.appid;
				TGGoogleAds.Setup();
				if(networkConfig.range>0) TGGoogleAds.SetupInterstitial();
				break;
			case NetworkType.CHARTBOOST_REWARDED:
				TGChartboost.app_id = networkConfig.appid;
				TGChartboost.secret_id = networkConfig.zoneid;
				TGChartboost.Setup();
				if(networkConfig.range>0) TGChartboost.SetupRewarded();
				break;
			case NetworkType.CHARTBOOST_INTERSTITIAL:
				TGChartboost.app_id = networkConfig.appid;
				TGChartboost.secret_id = networkConfig.zoneid;
				TGChartboost.Setup();
				if(networkConfig.range>0) TGChartboost.SetupInterstitial();
				break;
			case NetworkType.ADCOLONY_INTERSTITIAL:
				TGAdColony.app_id = networkConfig.appid;
				TGAdColony.interstitial_id = ( networkConfig.range>0 ) ? networkConfig.zoneid : string.Empty;
				TGAdColony.Setup();
				break;
			case NetworkType.ADCOLONY_REWARDED:
				TGAdColony.app_id = networkConfig.appid;
				TGAdColony.rewarded_id = ( networkConfig.range>0 ) ? networkConfig.zoneid : string.Empty;
				TGAdColony.Setup();
				break;
			case NetworkType.HEYZAP_VIDEO:
				TGHeyZap.app_id = networkConfig.appid;
				TGHeyZap.Setup();
				if(networkConfig.range>0) TGHeyZap.SetupVideo();
				break;
			case NetworkType.HEYZAP_REWARDED:
				TGHeyZap.app_id = networkConfig.appid;
				TGHeyZap.Setup();
				if(networkConfig.range>0) TGHeyZap.SetupRewarded();
				break;
			case NetworkType.HEYZAP_INTERSTITIAL:
				TGHeyZap.app_id = networkConfig.appid;
				TGHeyZap.Setup();
				if(networkConfig.range>0) TGHeyZap.SetupInterstitial();
				break;
			case NetworkType.MOPUB_BANNER:
				TGMoPub.banner_id = networkConfig.appid;
				TGMoPub.Setup();
				if(networkConfig.range>0) TGMoPub.SetupBanner();
				break;
			case NetworkType.MOPUB_INTERSTITIAL:
				TGMoPub.interstitial_id = networkConfig.appid;
				TGMoPub.Setup();
				if(networkConfig.range>0) TGMoPub.SetupInterstitial();
				break;
			}
		}
		mediationReady = true;
	}

	void ProcessCSV() {
		if ( NetworkList.Count > 0 ) NetworkList.Clear();

		string csv = PlayerPrefs.GetString(AD_CONFIG);
		string[,] grid = CSVReader.SplitCsvGrid( csv );
		PelroVex.AdType AdType_ = AdType.EMPTY_ADTYPE;

		for (int j = 0; j < grid.GetUpperBound(1); j++) {
			
			TGNetworkConfig config = new TGNetworkConfig();
			
			for (int i = 0; i < grid.GetUpperBound(0); i++) {
				string token = grid[i,j];
				if(i==0) {
					if( token == "GROUP_BANNER") {
						AdType_ = AdType.GROUP_BANNER;
					} else if( token == "GROUP_INTERSTITIAL") {
						AdType_ = AdType.GROUP_INTERSTITIAL;
					} else if( token == "GROUP_REWARDED") {
						AdType_ = AdType.GROUP_REWARDED;
					} else if( token == "ADCOLONY_INTERSTITIAL") {
						config.network = NetworkType.ADCOLONY_INTERSTITIAL;
					} else if( token == "ADCOLONY_REWARDED") {
						config.network = NetworkType.ADCOLONY_REWARDED;
					} else if( token == "ADMOB_BANNER") {
						config.network = NetworkType.ADMOB_BANNER;
					} else if( token == "ADMOB_INTERSTITIAL") {
						config.network = NetworkType.ADMOB_INTERSTITIAL;
					} else if( token == "ADMOB_SMART") {
						config.network = NetworkType.ADMOB_SMART;
					} else if( token == "APPLOVIN_BANNER") {
						config.network = NetworkType.APPLOVIN_BANNER;
					} else if( token == "APPLOVIN_INTERSTITIAL") {
						config.network = NetworkType.APPLOVIN_INTERSTITIAL;
					} else if( token == "APPLOVIN_REWARDED") {
						config.network = NetworkType.APPLOVIN_REWARDED;
					} else if( token == "CHARTBOOST_INTERSTITIAL") {
						config.network = NetworkType.CHARTBOOST_INTERSTITIAL;
					} else if( token == "CHARTBOOST_REWARDED") {
						config.network = NetworkType.CHARTBOOST_REWARDED;
					} else if( token == "HEYZAP_INTERSTITIAL") {
						config.network = NetworkType.HEYZAP_INTERSTITIAL;
					} else if( token == "HEYZAP_REWARDED") {
						config.network = NetworkType.HEYZAP_REWARDED;
					} else if( token == "HEYZAP_VIDEO") {
						config.network = NetworkType.HEYZAP_VIDEO;
					} else if( token == "MOPUB_BANNER") {
						config.network = NetworkType.MOPUB_BANNER;
					} else if( token == "MOPUB_INTERSTITIAL") {
						config.network = NetworkType.MOPUB_INTERSTITIAL;
					} else if( token == "UNITYADS_REWARDED") {
						config.network = NetworkType.UNITYADS_REWARDED;
					} else if( token == "UNITYADS_VIDEO") {
						config.network = NetworkType.UNITYADS_VIDEO;
					} else {
						config.adType = AdType.EMPTY_ADTYPE;
						config.network = NetworkType.EMPTY_NETWORK;
					}
				} else if (i == 1) {
					int.TryParse( token , out config.range );
				} else if (i == 2) {
					config.appid = token.Trim();
				} else if (i == 3) {
					config.zoneid = token.Trim();
				}
				config.adType = AdType_;
			}
			if( config.network != NetworkType.EMPTY_NETWORK ) {
				NetworkList.Add( config );
			}
		}
	}

	public static void InterstitialFinished() {
		Debug.Log("PelroVex InterstitialFinished");
		ResumeGame();
	}

	public static void HideBanner() {
		if( TGGoogleAds.initialized ) TGGoogleAds.HideBanner();
		if( TGAppLoving.initialized ) TGAppLoving.HideBanner();
		if( TGMoPub.initialized ) TGMoPub.HideBanner();
	}

	public static void ShowBanner() {
		if( !ShouldShowAds() ) return;
		HideBanner (); // Hide All Banners before showing the correct one
		
		int last = 0;
		int count = 0;
		bool success = false;
		if ( mediationReady ) {
			foreach ( TGNetworkConfig config in NetworkList ) {
				if( config.adType == AdType.GROUP_BANNER && config.range > 0 && NetworkIsReady( config ) ) {
					count = last;
					for( ; count - last < config.range && count < networkRandomPosition.Length ; count++ ) {
						networkRandomPosition[count] = NetworkList.IndexOf(config);
					}
					success = true;
					last = count;
				}
			} 
			if( success ) {
				int rand = Random.Range(0, last );
				TGNetworkConfig config2 = (TGNetworkConfig)NetworkList[networkRandomPosition[rand]];
				
				switch( config2.network ) {
				case NetworkType.ADMOB_BANNER:
					TGGoogleAds.ShowBanner();
					break;
				case NetworkType.ADMOB_SMART:
					TGGoogleAds.ShowSmartBanner();
					break;
				case NetworkType.APPLOVIN_BANNER:
					TGAppLoving.ShowBanner();
					break;
				case NetworkType.MOPUB_BANNER:
					TGMoPub.ShowBanner();
					break;
				}
				GAsendAdsInformation("ShowBanner",config2.network.ToString());
			}
		}
	}

	public static void ShowRewarded() {
		if( !ShouldShowAds() ) return;
		int last = 0;
		int count = 0;
		bool success = false;
		if ( mediationReady ) {
			foreach ( TGNetworkConfig config in NetworkList ) {
				if( config.adType == AdType.GROUP_REWARDED && config.range > 0 && NetworkIsReady( config ) ) {
					count = last;
					for( ; count - last < config.range && count < networkRandomPosition.Length ; count++ ) {
						networkRandomPosition[count] = NetworkList.IndexOf(config);
					}
					success = true;
					last = count;
				}
			} 
			if( success ) {
				int rand = Random.Range(0, last );
				TGNetworkConfig config2 = (TGNetworkConfig)NetworkList[networkRandomPosition[rand]];
				
				switch( config2.network ) {
				case NetworkType.ADCOLONY_REWARDED:
					TGAdColony.ShowRewarded();
					break;
				case NetworkType.APPLOVIN_REWARDED:
					TGAppLoving.ShowRewarded();
					break;
				case NetworkType.CHARTBOOST_REWARDED:
					TGChartboost.ShowRewarded();
					break;
				case NetworkType.HEYZAP_REWARDED:
					TGHeyZap.ShowRewarded();
					break;
				case NetworkType.UNITYADS_REWARDED:
					TGUnityAds.ShowRewarded();
					break;
				}
				GAsendAdsInformation("ShowRewarded",config2.network.ToString());
			}
		}
	}

	public static void ShowInterstitial() {
		if( !ShouldShowAds() ) return;
		if (Time.time - lastInterstitialTime < 10) return; // Can only show in interstitial every 10 seconds

		int last = 0;
		int count = 0;
		bool success = false;
		if ( mediationReady ) {
			foreach ( TGNetworkConfig config in NetworkList ) {
				if( config.adType == AdType.GROUP_INTERSTITIAL && config.range > 0 && NetworkIsReady( config ) ) {
					count = last;
					for( ; count - last < config.range && count < networkRandomPosition.Length ; count++ ) {
						networkRandomPosition[count] = NetworkList.IndexOf(config);
					}
					success = true;
					last = count;
				}
			} 
			if( success ) {
				int rand = Random.Range(0, last );
				lastInterstitialTime = Time.time;
				TGNetworkConfig config2 = (TGNetworkConfig)NetworkList[networkRandomPosition[rand]];
				switch( config2.network ) {
				case NetworkType.ADMOB_INTERSTITIAL:
					TGGoogleAds.ShowInterstitial();
					break;
				case NetworkType.UNITYADS_VIDEO:
					TGUnityAds.ShowInterstitial();
					break;
				case NetworkType.APPLOVIN_INTERSTITIAL:
					TGAppLoving.ShowInterstitial();
					break;
				case NetworkType.CHARTBOOST_INTERSTITIAL:
					TGChartboost.ShowInterstitial();
					break;
				case NetworkType.ADCOLONY_INTERSTITIAL:
					TGAdColony.ShowInterstitial();
					break;
				case NetworkType.HEYZAP_VIDEO:
					TGHeyZap.ShowVideo();
					break;
				case NetworkType.HEYZAP_INTERSTITIAL:
					TGHeyZap.ShowInterstitial();
					break;
				case NetworkType.MOPUB_INTERSTITIAL:
					TGMoPub.ShowInterstitial();
					break;
				}
				GAsendAdsInformation("ShowInterstitial",config2.network.ToString());
			}
		}
	}

	public static bool isReadyBanner() {
		foreach ( TGNetworkConfig config in NetworkList ) {
			if( config.adType == AdType.GROUP_BANNER && NetworkIsReady( config ) ) {
				return true;
			}
		}
		return false;
	}

	public static bool isReadyRewarded() {
		foreach ( TGNetworkConfig config in NetworkList ) {
			if( config.adType == AdType.GROUP_REWARDED && NetworkIsReady( config ) ) {
				return true;
			}
		}
		return false;
	}

	public static bool isReadyInterstitial() {
		if (Time.time - lastInterstitialTime < 10) return false; // Can only show in interstitial every 10 seconds
		foreach ( TGNetworkConfig config in NetworkList ) {
			if( config.adType == AdType.GROUP_INTERSTITIAL && NetworkIsReady( config ) ) return true;
		}
		return false;
	}
	
	// Return True if the configured network is initialized and ready
	public static bool NetworkIsReady( TGNetworkConfig networkConfig ) {
		bool success = false;
		switch( networkConfig.network ) {
		case NetworkType.ADMOB_BANNER:
			 success = TGGoogleAds.isReadyBanner();
			break;
		case NetworkType.ADMOB_SMART:
			success = TGGoogleAds.isReadySmart();
			break;
		case NetworkType.ADMOB_INTERSTITIAL:
			success = TGGoogleAds.isReadyInterstitial();
			break;
		case NetworkType.UNITYADS_REWARDED:
			success = TGUnityAds.isReadyRewarded();
			break;
		case NetworkType.UNITYADS_VIDEO:
			success = TGUnityAds.isReadyInterstitial();
			break;
		case NetworkType.APPLOVIN_BANNER:
			success = TGAppLoving.isReadyBanner();
			break;
		case NetworkType.APPLOVIN_INTERSTITIAL:
			success = TGAppLoving.isReadyInterstitial();
			break;
		case NetworkType.APPLOVIN_REWARDED:
			success = TGAppLoving.isReadyRewarded();
			break;
		case NetworkType.CHARTBOOST_REWARDED:
			success = TGChartboost.isReadyRewarded();
			break;
		case NetworkType.CHARTBOOST_INTERSTITIAL:
			success = TGChartboost.isReadyInterstitial();
			break;
		case NetworkType.ADCOLONY_INTERSTITIAL:
			success = TGAdColony.isReadyInterstitial();
			break;
		case NetworkType.ADCOLONY_REWARDED:
			success = TGAdColony.isReadyRewarded();
			break;
		case NetworkType.HEYZAP_VIDEO:
			success = TGHeyZap.isReadyVideo();
			break;
		case NetworkType.HEYZAP_REWARDED:
			success = TGHeyZap.isReadyRewarded();
			break;
		case NetworkType.HEYZAP_INTERSTITIAL:
			success = TGHeyZap.isReadyInterstitial();
			break;
		case NetworkType.MOPUB_BANNER:
			success = TGMoPub.isReadyBanner();
			break;
		case NetworkType.MOPUB_INTERSTITIAL:
			success = TGMoPub.isReadyInterstitial();
			break;
		}
		return success;
	}

	void onPurchaseCompleteEvent(PurchaseEvent item) {
		googleAnalytics.LogItem(new ItemHitBuilder().SetName( item.PurchasedItem.name )
		                        .SetPrice( (float)item.PurchasedItem.priceInLocalCurrency )
		                        .SetCurrencyCode( item.PurchasedItem.isoCurrencySymbol )  );
	}

	public static void PauseGame() {
		Time.timeScale = 0;
		AudioListener.pause = true;	
	}

	public static void ResumeGame() {
		Time.timeScale = 1;
		AudioListener.pause = false;
	}

	// WHEN A PLAYER FINISHES A REWARDED AD.
	public static void GAsendFuelEvent() {
		if( googleAnalytics ) googleAnalytics.LogEvent (new EventHitBuilder().SetEventCategory("Refuel").SetEventAction("Rewarded finished"));
	}
	
	// WHEN AN AD SHOW UP. ( banner, interstitial, rewarded )
	public static void GAsendAdsInformation(string typeAds, string nameAds) {
		if( googleAnalytics ) googleAnalytics.LogEvent (new EventHitBuilder().SetEventCategory( Application.loadedLevelName ).SetEventAction( typeAds ).SetEventLabel( nameAds )); 
	}
}

public class TGNetworkConfig {
	public PelroVex.NetworkType network;
	public PelroVex.AdType adType;
	public int range;
	public string appid;
	public string zoneid;
}
