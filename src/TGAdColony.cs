/*
 * Wraps the AdColony plugin behind static calls. Setup creates a persistent listener object whose
 * Awake hooks the plugin callbacks, then configures the plugin. Readiness flags are set by
 * availability callbacks, cleared when an ad is shown, and reported as true only after setup. The
 * show calls pause the game through PelroVex, and the finish callbacks report back through
 * PelroVex.
 */
using UnityEngine;

public class TGAdColony: MonoBehaviour {
	public static bool initialized = false;
	static bool _isReadyInterstitial = false;
	static bool _isReadyRewarded = false;
	public static string app_id = null;
	public static string rewarded_id = null;
	public static string interstitial_id = null;
	
	public static void Setup()
	{
		// Requires both zone ids; once initialized, later calls do nothing.
		if(!initialized && rewarded_id != null && interstitial_id != null){
			initialized = true;
			Debug.Log("PelroVex TGAdColony = Setup");
			GameObject g_obj = new GameObject("TGAdColonyListener");
			DontDestroyOnLoad(g_obj);
			g_obj.AddComponent<TGAdColony>();
			
			AdColony.Configure("1.0", app_id, rewarded_id, interstitial_id);
		}
	}
	
	public static bool isReadyInterstitial(){
		return initialized && _isReadyInterstitial;
	}
	public static bool isReadyRewarded(){
		return initialized && _isReadyRewarded;
	}

	public static void ShowRewarded()
	{
		// The flag is cleared before showing, so isReadyRewarded stays false until the plugin
		// reports the zone available again.
		_isReadyRewarded = false;
		Debug.Log("PelroVex TGAdColony ShowRewarded: " + rewarded_id);
		PelroVex.PauseGame();
		AdColony.OfferV4VC(false, rewarded_id);
	}

	public static void ShowInterstitial()
	{
		_isReadyInterstitial = false;
		PelroVex.PauseGame();
		AdColony.ShowVideoAd(interstitial_id);
	}

	void Awake()
	{
		Debug.Log("PelroVex TGAdColony AWAKE");
		AdColony.OnVideoStarted = OnVideoStarted;
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.OnV4VCResult = OnV4VCResult;
		AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;
	}
	
	void OnVideoStarted() 
	{
		Debug.Log("PelroVex TGAdColony Ad playing.");
		PelroVex.PauseGame();
	}
	
	void OnVideoFinished(bool ad_shown)  
	{
		Debug.Log("PelroVex TGAdColony Ad finished.");
		PelroVex.InterstitialFinished();
	}
	
	void OnV4VCResult(bool success, string name, int amount) 
	{
		PelroVex.RewardedFinished(success);
	}
	
	void OnAdAvailabilityChange(bool available, string zone_id)
	{
		Debug.Log("PelroVex TGAdColony OnAdAvailabilityChange.");
		// The zone id is trimmed before matching, and a zone matching neither id leaves both flags
		// unchanged.
		zone_id = zone_id.Trim();
		if(zone_id == interstitial_id){
			_isReadyInterstitial = available;
		}else if(zone_id == rewarded_id){
			_isReadyRewarded = available;
		}
		Debug.Log("PelroVex TGAdColony OnAdAvailabilityChange: " + (available?"TRUE":"FALSE") + " | zone id: " + zone_id + " | interstitial_id: " + interstitial_id + " | rewarded id: " + rewarded_id);
	}
}
