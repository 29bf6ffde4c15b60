/*
 * Returns true when the player runs on Android, BlackBerry, iPhone, Tizen or WP8, false elsewhere.
 */
using UnityEngine;

public class DevicePlatform : MonoBehaviour
{
	public static  bool IsMobile()
	{
		return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.BlackBerryPlayer || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.TizenPlayer || Application.platform == RuntimePlatform.WP8Player;
	}
}
