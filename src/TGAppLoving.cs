/*
 * Wraps the AppLovin plugin behind static calls. Setup, once app_id is set, creates a persistent
 * listener object, initializes the SDK and names that object as the receiver of plugin events; the
 * banner, interstitial and rewarded setups then start loading. onAppLovinEventReceived turns event
 * strings into readiness flags and PelroVex callbacks, and after a load failure retries the ads
 * that are not ready after 60 seconds. The show calls clear their flag and start loading the next
 * ad at once.
 */
using UnityEngine;

public class TGAppLoving: MonoBehaviour {
	public static bool initialized = false;
	static bool _isReadyInterstitial = false;
	static bool _isReadyBanner = false;
	static bool _isReadyRewarded = false;
	public static string app_id;
	static bool bannerInitialized;
	static bool _firstBanner = true;


	public static void Setup(){
		if(!initialized && app_id != null){
			Debug.Log("PelroVex AppLovingAds = SETUP");
			initialized = true;
			GameObject listener = new GameObject("TGAppLovinListener");
			DontDestroyOnLoad(listener);
			listener.AddComponent<TGAppLoving>();
			
			AppLovin.SetSdkKey(app_id);
			AppLovin.InitializeSdk();
			AppLovin.SetUnityAdListener(listener.name);
		}
	}
	
	public static void SetupBanner(){
		AppLovin.SetAdWidth(320);
		AppLovin.SetAdPosition(-10000, -40000);
		AppLovin.ShowAd(-10000, -40000);
		// Marks the banner as set up; ShowBanner and HideBanner do nothing until this has run.
		bannerInitialized = true;
	}

	public static void SetupInterstitial(){
		AppLovin.PreloadInterstitial();
	}
	
	public static void SetupRewarded(){
		AppLovin.LoadRewardedInterstitial();
	}
	
	public static bool isReadyInterstitial(){
		return _isReadyInterstitial;
	}
	public static bool isReadyBanner(){
		return _isReadyBanner;
	}
	public static bool isReadyRewarded(){
		return _isReadyRewarded;
	}
	public static void ShowInterstitial(){
		_isReadyInterstitial = false;
		AppLovin.ShowInterstitial();
		AppLovin.PreloadInterstitial();
	}
	
	public static void ShowBanner(){
		if(bannerInitialized){
			// Hides the current banner before showing it again with the same width and position
			// that SetupBanner uses.
			HideBanner();
			AppLovin.SetAdWidth(320);
			AppLovin.SetAdPosition(-10000, -40000);
			AppLovin.ShowAd(-10000, -40000);
		}
	}
	
	public static void HideBanner(){
		if(bannerInitialized){
			AppLovin.HideAd();
           }
	}

	public static void ShowRewarded(){
		_isReadyRewarded = false;
		AppLovin.ShowRewardedInterstitial();
		AppLovin.LoadRewardedInterstitial();
	}

	void onAppLovinEventReceived(string currentEvent )
	{
		// Branches match by substring in this order, so the first token found in the event string
		// decides which branch runs.
		if(currentEvent.Contains("LOADEDBANNER")){
			_isReadyBanner = true;
			Debug.Log("PelroVex APPLOVIN LOADEDBANNER");
		}else if(currentEvent.Contains("LOADEDINTER")){
			_isReadyInterstitial = true;
			Debug.Log("PelroVex APPLOVIN LOADEDINTER");
		}else if(currentEvent.Contains("DISPLAYED")){
			// The first event containing DISPLAYED hides the banner; later ones only mark the
			// banner ready.
			if(_firstBanner){
				_firstBanner = false;
				HideBanner();
			}
			_isReadyBanner = true;
			Debug.Log("PelroVex APPLOVIN AD DISPLAYED");
		}else if(currentEvent.Contains("DISPLAYEDINTER")){
			PelroVex.InterstitialFinished();
			Debug.Log("PelroVex APPLOVIN DISPLAYEDINTER");
		}else if(currentEvent.Contains("HIDDENINTER")){
			PelroVex.InterstitialFinished();
			Debug.Log("PelroVex APPLOVIN HIDDENINTER");
		}else if(currentEvent.Contains("VIDEOBEGAN")){
			Debug.Log("PelroVex APPLOVIN VIDEOBEGAN");
		}else if(currentEvent.Contains("VIDEOSTOPPED")){
			PelroVex.InterstitialFinished();
			Debug.Log("PelroVex APPLOVIN VIDEOSTOPPED");
		}else if(currentEvent.Contains("LOADEDREWARDED")){
			_isReadyRewarded = true;
			Debug.Log("PelroVex APPLOVIN LOADEDREWARDED");
		}else if(currentEvent.Contains("REWARDOVERQUOTA") || currentEvent.Contains("REWARDREJECTED") || currentEvent.Contains("REWARDTIMEOUT")){
			_isReadyRewarded = false;
			PelroVex.RewardedFinished(false);
			Debug.Log("PelroVex APPLOVIN REWARDED FAIL");
		}else if(currentEvent.Contains("REWARDAPPROVED")){
			PelroVex.RewardedFinished(true);
            Debug.Log("PelroVex APPLOVIN REWARDAPPROVED");
        }else if(currentEvent.Contains("LOADFAILED")){
			Debug.Log("PelroVex APPLOVIN LOADFAILED");
			// Retries after 60 seconds through ReloadAll on this listener object.
			Invoke("ReloadAll", 60);
		}
	}

	void ReloadAll(){
		// Only ads not already loaded are requested again; the banner is not reloaded here.
		if(!_isReadyInterstitial){
			AppLovin.PreloadInterstitial();
		}
		if(!_isReadyRewarded){
			AppLovin.LoadRewardedInterstitial();
		}
	}
}
