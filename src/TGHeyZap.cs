using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Wraps the Heyzap SDK. The static flags hold the last state each display listener reported. They
/// start false and turn true only on "available".
/// </summary>
public class TGHeyZap : MonoBehaviour
{
	private static bool _isReadyInterstitial;
	private static bool _isReadyRewarded;
	private static bool _isReadyVideo;

	public static string app_id;

	public static bool initialized = false;

	public static void Setup ()
	{
		if (!initialized) {
			Debug.Log ("PelroVex TGHeyZap = SETUP");

			// This is set before the SDK starts, so repeated Setup calls never start it twice or
			// add a second listener.
			initialized = true;

			// The automatic first fetch is disabled, so nothing loads until SetupVideo,
			// SetupInterstitial or SetupRewarded is called.
			HeyzapAds.start (app_id, HeyzapAds.DISABLE_FIRST_AUTOMATIC_FETCH | HeyzapAds.DISABLE_MEDIATION);

			// This object survives scene loads. Its Awake registers the display listeners, so no
			// ad state is tracked before Setup.
			GameObject gameObject = new GameObject ("TGHeyZapListener");
			DontDestroyOnLoad (gameObject);
			gameObject.AddComponent<TGHeyZap> ();
		}
	}

	public static void SetupVideo ()
	{
		// Fetch a video to be ready to show when needed.
		HZVideoAd.fetch ("default");
	}

	public static void SetupInterstitial ()
	{
		// Fetch an interstitial to be ready to show when needed.
		HZInterstitialAd.fetch ("default");
	}

	public static void SetupRewarded ()
	{
		// Fetch an incentivized ad to be ready to show when needed.
		HZIncentivizedAd.fetch ("default");
	}

	private void Awake ()
	{
		SetInterstitialListeners ();
		SetRewardedListeners ();
		SetVideoListeners ();
	}

	public void SetVideoListeners ()
	{
		// Declare the listener for the different ad states
		HZVideoAd.AdDisplayListener listener = (string adState, string adTag) => {
			Debug.Log ("PelroVex TGHeyZap Video Listener | adState: " + adState + " | adTag: " + adTag);

			// Each state is checked on its own, with no else. On show, the next ad is fetched at
			// once so one can be ready after this one closes.
			if (adState.Equals ("show")) {
				_isReadyVideo = false;
				HZVideoAd.fetch ("default");

				PelroVex.PauseGame ();
			}

			if (adState.Equals ("hide")) {
				PelroVex.InterstitialFinished ();
			}

			if (adState.Equals ("click")) {
				PelroVex.InterstitialFinished ();
			}

			if (adState.Equals ("failed")) {
				_isReadyVideo = false;

				PelroVex.InterstitialFinished ();
			}

			if (adState.Equals ("available")) {
				_isReadyVideo = true;
			}

			// A failed fetch resumes the game. Readiness stays false until a later fetch reports
			// "available".
			if (adState.Equals ("fetched_failed")) {
				_isReadyVideo = false;

				PelroVex.ResumeGame ();
			}

			if (adState.Equals ("audio_starting")) {
				// This mutes all game audio while the ad plays sound; "audio_finished", or the game
				// resuming when the ad ends, turns it back on.
				AudioListener.pause = true;
			}

			if (adState.Equals ("audio_finished")) {
				AudioListener.pause = false;
			}
		};

		HZVideoAd.setDisplayListener (listener);
	}

	public void SetInterstitialListeners ()
	{
		// Declare the listener for the different ad states
		HZInterstitialAd.AdDisplayListener listener = (string adState, string adTag) => {
			Debug.Log ("PelroVex TGHeyZap Interstitial Listener | adState: " + adState + " | adTag: " + adTag);

			if (adState.Equals ("show")) {
				_isReadyInterstitial = false;
				HZInterstitialAd.fetch ("default");

				PelroVex.PauseGame ();
			}

			if (adState.Equals ("hide")) {
				PelroVex.InterstitialFinished ();
			}

			if (adState.Equals ("click")) {
				PelroVex.InterstitialFinished ();
			}

			if (adState.Equals ("failed")) {
				_isReadyInterstitial = false;

				PelroVex.InterstitialFinished ();
			}

			if (adState.Equals ("available")) {
				_isReadyInterstitial = true;
			}

			if (adState.Equals ("fetched_failed")) {
				_isReadyInterstitial = false;

				PelroVex.ResumeGame ();
			}

			if (adState.Equals ("audio_starting")) {
				AudioListener.pause = true;
			}

			if (adState.Equals ("audio_finished")) {
				AudioListener.pause = false;
			}
		};

		HZInterstitialAd.setDisplayListener (listener);
	}

	public void SetRewardedListeners ()
	{
		// Declare the listener for the different ad states
		HZIncentivizedAd.AdDisplayListener listener = (string adState, string adTag) => {
			Debug.Log ("PelroVex TGHeyZap Rewarded Listener | adState: " + adState + " | adTag: " + adTag);

			if (adState.Equals ("show")) {
				_isReadyRewarded = false;
				HZIncentivizedAd.fetch ("default");

				PelroVex.PauseGame ();
			}

			if (adState.Equals ("hide")) {
				PelroVex.ResumeGame ();
			}

			if (adState.Equals ("click")) {
				PelroVex.RewardedFinished (false);
			}

			if (adState.Equals ("failed")) {
				PelroVex.RewardedFinished (false);
			}

			if (adState.Equals ("available")) {
				_isReadyRewarded = true;
			}

			if (adState.Equals ("fetched_failed")) {
				_isReadyRewarded = false;
			}

			// Only a completed result grants the reward. Every other end state but hide reports
			// false; hide only resumes the game.
			if (adState.Equals ("incentivized_result_complete")) {
				PelroVex.RewardedFinished (true);
			}

			if (adState.Equals ("incentivized_result_incomplete")) {
				PelroVex.RewardedFinished (false);
			}
		};

		HZIncentivizedAd.setDisplayListener (listener);
	}

	public static bool isReadyInterstitial ()
	{
		return _isReadyInterstitial;
	}

	public static bool isReadyRewarded ()
	{
		return _isReadyRewarded;
	}

	public static bool isReadyVideo ()
	{
		return _isReadyVideo;
	}

	public static void ShowInterstitial ()
	{
		HZInterstitialAd.show ("default");
	}

	public static void ShowRewarded ()
	{
		HZIncentivizedAd.show ("default");
	}

	public static void ShowVideo ()
	{
		HZVideoAd.show ("default");
	}
}
