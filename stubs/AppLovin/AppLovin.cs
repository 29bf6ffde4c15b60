// Stand-in for the AppLovin SDK, written for this project from the calls the game makes
// (TGAppLoving). It behaves like the SDK in test mode and reports through event strings sent with
// SendMessage("onAppLovinEventReceived", text) to the object named by SetUnityAdListener.
using UnityEngine;

public static class AppLovin
{
	static string listenerName;

	public static void SetSdkKey(string sdkKey) { Debug.Log("AppLovin stand-in: SetSdkKey " + sdkKey); }
	public static void InitializeSdk() { Debug.Log("AppLovin stand-in: InitializeSdk"); }

	public static void SetUnityAdListener(string gameObjectName)
	{
		Debug.Log("AppLovin stand-in: SetUnityAdListener " + gameObjectName);
		listenerName = gameObjectName;
	}

	public static void SetAdWidth(int width) { Debug.Log("AppLovin stand-in: SetAdWidth " + width); }
	public static void SetAdPosition(float x, float y) { Debug.Log("AppLovin stand-in: SetAdPosition " + x + "," + y); }

	/// <summary>Loads a banner and displays it.</summary>
	public static void ShowAd(float x, float y)
	{
		Debug.Log("AppLovin stand-in: ShowAd " + x + "," + y);
		Send(1, "LOADEDBANNER");
		Send(1, "DISPLAYEDBANNER");
	}

	public static void HideAd() { Debug.Log("AppLovin stand-in: HideAd"); }

	public static void PreloadInterstitial()
	{
		Debug.Log("AppLovin stand-in: PreloadInterstitial");
		Send(1, "LOADEDINTER");
	}

	public static void ShowInterstitial()
	{
		Debug.Log("AppLovin stand-in: ShowInterstitial");
		Send(1, "DISPLAYEDINTER");
		Send(SdkStandIn.ShowFrames, "HIDDENINTER");
	}

	public static void LoadRewardedInterstitial()
	{
		Debug.Log("AppLovin stand-in: LoadRewardedInterstitial");
		Send(1, "LOADEDREWARDED");
	}

	public static void ShowRewardedInterstitial()
	{
		Debug.Log("AppLovin stand-in: ShowRewardedInterstitial");
		Send(1, "DISPLAYEDREWARDED");
		Send(SdkStandIn.ShowFrames, "REWARDAPPROVED");
		Send(SdkStandIn.ShowFrames, "HIDDENREWARDED");
	}

	static void Send(int frames, string text)
	{
		SdkStandIn.Later(frames, () =>
		{
			GameObject listener = listenerName != null ? GameObject.Find(listenerName) : null;
			if (listener != null)
				listener.SendMessage("onAppLovinEventReceived", text, SendMessageOptions.DontRequireReceiver);
		});
	}
}
