/*
 * Wraps the MoPub plugin to run one top-center banner and a reusable interstitial, and keeps their
 * readiness in static flags for other game code. Setup needs both ids to be set. It creates a
 * persistent listener object whose OnEnable subscribes to MoPubManager events. Those handlers
 * update the flags, apply the requested banner visibility once a banner loads, and retry failed
 * loads after 60 seconds. ShowBanner and HideBanner do nothing until SetupBanner has run.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class TGMoPub : MonoBehaviour
{
	public static string interstitial_id;
	public static string banner_id;

	private static bool _isReadyInterstitial;
	private static bool _isReadyBanner;
	/// <summary>
	/// Remembers the visibility last asked for, so a banner that loads or reloads later is shown or
	/// hidden to match.
	/// </summary>
	private static bool _shouldShowBanner;
	private static bool bannerInitialized;

	public static bool initialized = false;

	public static void Setup ()
	{
		if (!initialized && banner_id != null && interstitial_id != null) {
			Debug.Log ("PelroVex TGMoPub = SETUP");

			initialized = true;

			GameObject gameObject = new GameObject ("TGMoPubListener");
			DontDestroyOnLoad (gameObject);
			gameObject.AddComponent<TGMoPub> ();

			MoPub.enableLocationSupport (false);
		}
	}

	public static void SetupBanner ()
	{
		bannerInitialized = true;
		MoPub.createBanner (banner_id, MoPubAdPosition.TopCenter);
	}

	public static void SetupInterstitial ()
	{
		MoPub.requestInterstitialAd (interstitial_id, string.Empty);
	}

	public static bool isReadyInterstitial ()
	{
		return _isReadyInterstitial;
	}

	public static bool isReadyBanner ()
	{
		return _isReadyBanner;
	}

	public static void ShowInterstitial ()
	{
		// The ready flag is cleared and a new request is sent right after showing, so
		// isReadyInterstitial turns true again only when the next load event arrives.
		PelroVex.PauseGame ();

		_isReadyInterstitial = false;
		MoPub.showInterstitialAd (interstitial_id);
		MoPub.requestInterstitialAd (interstitial_id, string.Empty);
	}

	public static void ShowBanner ()
	{
		if (bannerInitialized) {
			_shouldShowBanner = true;

			MoPub.showBanner (true);
		}
	}

	public static void HideBanner ()
	{
		if (bannerInitialized) {
			_shouldShowBanner = false;

			MoPub.showBanner (false);
		}
	}

	void OnEnable ()
	{
		// Listen to all impression-related events
		MoPubManager.onAdLoadedEvent += onAdLoadedEvent;
		MoPubManager.onAdFailedEvent += onAdFailedEvent;

		MoPubManager.onInterstitialLoadedEvent += onInterstitialLoadedEvent;
		MoPubManager.onInterstitialFailedEvent += onInterstitialFailedEvent;
		MoPubManager.onInterstitialDismissedEvent += onInterstitialDismissedEvent;
	}

	/// <summary>
	/// The events are static, so without this a disabled or destroyed listener would still receive
	/// them.
	/// </summary>
	void OnDisable ()
	{
		// Remove all event handlers
		MoPubManager.onAdLoadedEvent -= onAdLoadedEvent;
		MoPubManager.onAdFailedEvent -= onAdFailedEvent;

		MoPubManager.onInterstitialLoadedEvent -= onInterstitialLoadedEvent;
		MoPubManager.onInterstitialFailedEvent -= onInterstitialFailedEvent;
		MoPubManager.onInterstitialDismissedEvent -= onInterstitialDismissedEvent;
	}

	void onAdLoadedEvent (float height)
	{
		MoPub.showBanner (_shouldShowBanner);
		_isReadyBanner = true;

		Debug.Log ("PelroVex TGMopub onAdLoadedEvent. height: " + height);
	}

	void ReCreateBanner ()
	{
		MoPub.destroyBanner ();
		MoPub.createBanner (banner_id, MoPubAdPosition.TopCenter);
	}

	void ReCreateInterstitial ()
	{
		MoPub.requestInterstitialAd (interstitial_id, string.Empty);
	}

	void onAdFailedEvent ()
	{
		_isReadyBanner = false;

		// Cancelling first keeps repeated failures from stacking retries; only the latest failure
		// schedules a rebuild 60 seconds later.
		CancelInvoke ("ReCreateBanner");
		Invoke ("ReCreateBanner", 60);
		Debug.Log ("PelroVex TGMopub onAdFailedEvent");
	}

	void onInterstitialLoadedEvent ()
	{
		_isReadyInterstitial = true;
		Debug.Log ("PelroVex TGMopub onInterstitialLoadedEvent");
	}

	void onInterstitialFailedEvent ()
	{
		_isReadyInterstitial = false;
		Debug.Log ("PelroVex TGMopub onInterstitialFailedEvent");

		CancelInvoke ("ReCreateInterstitial");
		Invoke ("ReCreateInterstitial", 60);
	}

	void onInterstitialDismissedEvent ()
	{
		Debug.Log ("PelroVex TGMopub onInterstitialDismissedEvent");

		PelroVex.InterstitialFinished ();
	}
}
