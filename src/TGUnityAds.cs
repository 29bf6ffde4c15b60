/*
 * Drives Unity Ads for rewarded and interstitial placements. It pauses the game before each show
 * and hands the result back to PelroVex from the ad's callback. Setup initializes once, and only
 * on supported platforms.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class TGUnityAds : MonoBehaviour
{
	public static string rewarded_zone_id;
	public static string interstitial_zone_id;

	public static string app_id;

	public static bool initialized = false;

	public static void Setup ()
	{
		if (Advertisement.isSupported && !initialized) {
			initialized = true;

			Advertisement.allowPrecache = true;
			Advertisement.Initialize (app_id, false);
		}
	}

	public static bool isReadyInterstitial ()
	{
		return Advertisement.isReady (interstitial_zone_id);
	}

	public static bool isReadyRewarded ()
	{
		return Advertisement.isReady (rewarded_zone_id);
	}

	public static void ShowRewarded ()
	{
		PelroVex.PauseGame ();

		// pause = false leaves pausing to PelroVex.PauseGame. The callback ends that pause when
		// the ad closes.
		Advertisement.Show (rewarded_zone_id, new ShowOptions {
			pause = false, 
			resultCallback = result => {
				// Only a Finished result grants the reward; Skipped and Failed both report false.
				PelroVex.RewardedFinished (result == ShowResult.Finished);
			}
		});
	}

	public static void ShowInterstitial ()
	{
		PelroVex.PauseGame ();

		Advertisement.Show (interstitial_zone_id, new ShowOptions {
			pause = false, 
			resultCallback = result => {
				// Every outcome ends the interstitial the same way.
				PelroVex.InterstitialFinished ();
			}
		});
	}
}
