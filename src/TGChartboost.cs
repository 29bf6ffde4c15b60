using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Static facade over Chartboost with automatic caching turned off, so every ad is cached by an
/// explicit request.
/// </summary>
public class TGChartboost: MonoBehaviour {
	public static bool initialized = false;
	static bool _isReadyInterstitial = false;
	static bool _isReadyRewarded = false;
	public static string secret_id;
	public static string app_id;
	
	
	public static void Setup()
	{
		// The listener object must be named "Chartboost" and carries both the SDK component and
		// this wrapper; Setup needs both ids and runs only once.
		if(!initialized && secret_id != null && app_id != null){
			Debug.Log("PelroVex TGChartBoost = SETUP");
			initialized = true;
			GameObject listener = new GameObject("Chartboost");
			DontDestroyOnLoad(listener);
			CBSettings cbSettings = ScriptableObject.CreateInstance<CBSettings>();
			cbSettings.SetAndroidAppId(app_id);
			cbSettings.SetAndroidAppSecret(secret_id);
			listener.AddComponent<Chartboost>();
			listener.AddComponent<TGChartboost>();
			Chartboost.setAutoCacheAds(false);
		}
	}
	
	public static void SetupInterstitial(){
		RequestInterstitial();
	}
	public static void SetupRewarded(){
		RequestRewarded();
	}
	
	public static bool isReadyInterstitial(){
		return _isReadyInterstitial;
	}
	public static bool isReadyRewarded(){
		return _isReadyRewarded;
	}

	/// <summary>
	/// The handlers are added when the component is enabled and removed when it is disabled, so
	/// each is registered only once.
	/// </summary>
	void OnEnable()
	{
		#region Interstitial Delegate Implementation
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial += didDismissInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		#endregion
		
		#region Rewarded Video Implementation
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
	
		#endregion
	}
	void OnDisable()
	{
		#region Interstitial Delegate Implementation
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial -= didDismissInterstitial;
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		#endregion
		
		#region Rewarded Video Implementation
		Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
		Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
	
		#endregion
	}
	
	/// <summary>
	/// A new video is cached right after showing, and didCacheRewardedVideo sets the ready flag
	/// again.
	/// </summary>
	public static void ShowRewarded(){
		Chartboost.showRewardedVideo( CBLocation.Default );
		_isReadyRewarded = false;
		RequestRewarded();
	}

	public static void RequestRewarded(){
		Chartboost.cacheRewardedVideo( CBLocation.Default );
	}
	
	public static void ShowInterstitial()
	{
		Chartboost.showInterstitial( CBLocation.Default );
		_isReadyInterstitial = false;
		RequestInterstitial();
	}
	public static void RequestInterstitial(){
		Chartboost.cacheInterstitial( CBLocation.Default );
	}


	/// Invoked when an interstitial has been failed to load with error.
	void didFailToLoadInterstitial( CBLocation location, CBImpressionError error )
	{
		_isReadyInterstitial = false;
		// After a failed load, the interstitial is requested again 60 seconds later through
		// Invoke; the retry repeats on every failure.
		Invoke("reloadInterstitial", 60);
		Debug.Log( string.Format( "PelroVex TGChartboost didFailToLoadInterstitial: {0} at location {1}", error, location ) );
	}
	
	
	/// Invoked when the interstitial is dismissed (user tapped the close button or pressed the back button).
	void didDismissInterstitial( CBLocation location )
	{
		// Both the dismiss and the close callbacks report that the interstitial finished, so the
		// report can come twice for one ad.
		PelroVex.InterstitialFinished();
		Debug.Log( "PelroVex TGChartboost didDismissInterstitial: " + location );
	}
	
	
	/// Invoked when the interstitial is closed (on all devices).
	void didCloseInterstitial( CBLocation location )
	{
		PelroVex.InterstitialFinished();
		Debug.Log( "PelroVex TGChartboost didCloseInterstitial: " + location );
	}
	
	
	/// Invoked when an interstitial has been successfully cached and is ready to be displayed.
	void didCacheInterstitial( CBLocation location )
	{
		_isReadyInterstitial = true;
		Debug.Log( "PelroVex TGChartboost didCacheInterstitial: " + location );
	}
	
	
	/// Invoked when an interstitial is displayed. It is unnecessary to have a shouldDisplay method because the native code
	/// makes that decision based on the settings of the chartboost object.
	void didDisplayInterstitial( CBLocation location )
	{
		Debug.Log( "PelroVex TGChartboost didDisplayInterstitial: " + location );
		PelroVex.PauseGame();
	}

	
	/// Invoked when a rewarded video has been failed to load with error.
	void didFailToLoadRewardedVideo( CBLocation location, CBImpressionError error )
	{
		_isReadyRewarded = false;
		// After a failed load, the rewarded video is requested again 60 seconds later.
		Invoke("reloadRewarded", 60);
		Debug.Log( string.Format( "PelroVex TGChartboost didFailToLoadRewardedVideo: {0} at location {1}", error, location ) );
	}
	
	
	/// Invoked when the rewarded video is dismissed (user tapped the close button or pressed the back button).
	void didDismissRewardedVideo( CBLocation location )
	{
		// The dismiss and close callbacks report failure, while the completion callback reports
		// success, so one video can report both results.
		PelroVex.RewardedFinished(false);
		Debug.Log( "PelroVex TGChartboost didDismissRewardedVideo: " + location );
	}
	
	
	/// Invoked when the rewarded video is closed (on all devices).
	void didCloseRewardedVideo( CBLocation location )
	{
		PelroVex.RewardedFinished(false);
		Debug.Log( "PelroVex TGChartboost didCloseRewardedVideo: " + location );
	}
	
	
	/// Invoked when a rewarded video has been successfully cached and is ready to be displayed.
	void didCacheRewardedVideo( CBLocation location )
	{
		_isReadyRewarded = true;
		Debug.Log( "PelroVex TGChartboost didCacheRewardedVideo: " + location );
	}
	
	/// Invoked when the user has been rewarded for watching a video.
	void didCompleteRewardedVideo( CBLocation location, int reward )
	{
		PelroVex.RewardedFinished(true);
		Debug.Log( string.Format( "PelroVex TGChartboost didCompleteRewardedVideo: reward {0} at location {1}", reward, location ) );
	}
	
	
	/// Invoked when a rewarded video is displayed. It is unnecessary to have a shouldDisplay method because the native code
	/// makes that decision based on the settings of the chartboost object.
	void didDisplayRewardedVideo( CBLocation location )
	{
		Debug.Log( "PelroVex TGChartboost didDisplayRewardedVideo: " + location );
		PelroVex.PauseGame();
	}
	void reloadInterstitial(){
		RequestInterstitial();
	}
	
	void reloadRewarded(){
		RequestRewarded();
	}
}
