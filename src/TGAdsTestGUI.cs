/*
 * Builds an immediate-mode test screen for the ad layer, redrawn on every OnGUI pass. The right
 * column goes through PelroVex, which picks among ready networks by their configured weights,
 * while the left column calls each network wrapper directly. Every button label is recomputed from
 * a readiness query on each pass, but a press calls the show method whatever the label says. Start
 * subscribes to PelroVex's rewarded event so the bottom label can confirm a completed reward, and
 * OnDestroy removes that subscription.
 */
using UnityEngine;

public class TGAdsTestGUI : MonoBehaviour {

	public	GUIStyle	layout;
	/// <summary>
	/// Stays at this text until PelroVex raises onRewardedFinish; nothing sets it back, so one
	/// completed reward keeps the label changed for the component's life.
	/// </summary>
	private string		rewarded = "waiting rewarded to finish...";
	
	void Start() {
		Debug.Log("PelroVex TGAdsTestGUI Start");
		// PelroVex raises this only when RewardedFinished is called with earnedRewarded true,
		// after it adds one to the stored reward count.
		PelroVex.onRewardedFinish += onRewardedFinish;
	}

	void OnDestroy() {
		// The event is static, so without this removal it would keep a delegate to this destroyed
		// component and go on calling it.
		PelroVex.onRewardedFinish -= onRewardedFinish;
	}
	
	public void onRewardedFinish() {
		rewarded = "RECEIVED REWARDED COMPLETED";
	}

	void OnGUI() {
		
		// Splits the height below the top margin into 20 units; at 1080 pixels tall that is (1080
		// - 120) / 20 = 48, so the PelroVex buttons are 144 high and the network buttons 48.
		int button_height = ( Screen.height - 120 ) / 20;
		
		GUILayout.BeginArea(new Rect( (Screen.width/2) , 100 , Screen.width/2 -20 , Screen.height-20 ), layout);
		
		// Shows Waiting for 10 seconds after the last interstitial PelroVex showed, even if a
		// network has one loaded, because isReadyInterstitial checks that gap before any network.
		if (GUILayout.Button ( (PelroVex.isReadyInterstitial()) ? "[PELROVEX] - INTERSTITIAL" : "[PELROVEX] - Waiting...", GUILayout.Height (button_height * 3) )) {
			PelroVex.ShowInterstitial();
		}
		
		if (GUILayout.Button ( (PelroVex.isReadyRewarded()) ? "[PELROVEX] - REWARDED" : "[PELROVEX] - Waiting...", GUILayout.Height (button_height * 3) )) {
			PelroVex.ShowRewarded();
		}
		
		if (GUILayout.Button ( (PelroVex.isReadyBanner()) ? "[PELROVEX] - BANNER" : "[PELROVEX] - Waiting...", GUILayout.Height (button_height * 3) )) {
			PelroVex.ShowBanner();
		}

		if (GUILayout.Button ( "QUIT APPLICATION" , GUILayout.Height (button_height * 3) )) {
			Application.Quit();
		}

		GUILayout.Label( rewarded );

		GUILayout.EndArea();

		// These buttons call the wrappers directly, so PelroVex's remove-ads check, weighted pick
		// and analytics event are not applied here.
		GUILayout.BeginArea(new Rect( 10 , 100 , Screen.width/2 -20 , Screen.height-20), layout);
		
		if (GUILayout.Button ( (TGUnityAds.isReadyInterstitial()) ? "[UNITYADS] - INTERSTITIAL" : "[UNITYADS] - Waiting...", GUILayout.Height (button_height) )) {
			TGUnityAds.ShowInterstitial();
		}
		
		if (GUILayout.Button ( (TGUnityAds.isReadyRewarded()) ? "[UNITYADS] - REWARDED" : "[UNITYADS] - Waiting...", GUILayout.Height (button_height) )) {
			TGUnityAds.ShowRewarded();
		}
		
		if (GUILayout.Button ( (TGAppLoving.isReadyBanner()) ? "[APPLOVIN] - BANNER" : "[APPLOVIN] - Waiting...", GUILayout.Height (button_height) )) {
			TGAppLoving.ShowBanner();
		}
		
		if (GUILayout.Button ( (TGAppLoving.isReadyInterstitial()) ? "[APPLOVIN] - INTERSTITIAL" : "[APPLOVIN] - Waiting...", GUILayout.Height (button_height) )) {
			TGAppLoving.ShowInterstitial();
		}
		
		if (GUILayout.Button ( (TGAppLoving.isReadyRewarded()) ? "[APPLOVIN] - REWARDED" : "[APPLOVIN] - Waiting...", GUILayout.Height (button_height) )) {
			TGAppLoving.ShowRewarded();
		}
		
		if (GUILayout.Button ( (TGChartboost.isReadyInterstitial()) ? "[CHARTBOOST] - INTERSTITIAL" : "[CHARTBOOST] - Waiting...", GUILayout.Height (button_height) )) {
			TGChartboost.ShowInterstitial();
		}
		
		if (GUILayout.Button ( (TGChartboost.isReadyRewarded()) ? "[CHARTBOOST] - REWARDED" : "[CHARTBOOST] - Waiting...", GUILayout.Height (button_height) )) {
			TGChartboost.ShowRewarded();
		}

		if (GUILayout.Button ( (TGAdColony.isReadyInterstitial()) ? "[ADCOLONY] - INTERSTITIAL" : "[ADCOLONY] - Waiting...", GUILayout.Height (button_height) )) {
			TGAdColony.ShowInterstitial();
		}
		
		if (GUILayout.Button ( (TGAdColony.isReadyRewarded()) ? "[ADCOLONY] - REWARDED" : "[ADCOLONY] - Waiting...", GUILayout.Height (button_height) )) {
			TGAdColony.ShowRewarded();
		}
		
		if (GUILayout.Button ( (TGHeyZap.isReadyInterstitial()) ? "[HEYZAP] - INTERSTITIAL" : "[HEYZAP] - Waiting...", GUILayout.Height (button_height) )) {
			TGHeyZap.ShowInterstitial();
		}
		
		if (GUILayout.Button ( (TGHeyZap.isReadyVideo()) ? "[HEYZAP] - VIDEO" : "[HEYZAP] - Waiting...", GUILayout.Height (button_height) )) {
			TGHeyZap.ShowVideo();
		}
		
		if (GUILayout.Button ( (TGHeyZap.isReadyRewarded()) ? "[HEYZAP] - REWARDED" : "[HEYZAP] - Waiting...", GUILayout.Height (button_height) )) {
			TGHeyZap.ShowRewarded();
		}

		if (GUILayout.Button ( (TGGoogleAds.isReadyInterstitial()) ? "[ADMOB] - INTERSTITIAL" : "[ADMOB] - Waiting...", GUILayout.Height (button_height) )) {
			TGGoogleAds.ShowInterstitial();
		}
		
		if (GUILayout.Button ( (TGGoogleAds.isReadySmart()) ? "[ADMOB] - SMART" : "[ADMOB] - Waiting...", GUILayout.Height (button_height) )) {
			TGGoogleAds.ShowSmartBanner();
		}

		if (GUILayout.Button ( (TGGoogleAds.isReadyBanner()) ? "[ADMOB] - BANNER" : "[ADMOB] - Waiting...", GUILayout.Height (button_height) )) {
			TGGoogleAds.ShowBanner();
		}
		
		if (GUILayout.Button ( (TGMoPub.isReadyBanner()) ? "[MOPUB] - BANNER" : "[MOPUB] - Waiting...", GUILayout.Height (button_height) )) {
			TGMoPub.ShowBanner() ;
		}
		
		if (GUILayout.Button ( (TGMoPub.isReadyInterstitial()) ? "[MOPUB] - INTERSTITIAL" : "[MOPUB] - Waiting...", GUILayout.Height (button_height) )) {
			TGMoPub.ShowInterstitial();
		}
		
		GUILayout.EndArea();
	}
}
