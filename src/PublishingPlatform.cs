/*
 * Holds the per-store build settings that PublishSettingsController reads from the PlatformConfig
 * resource through BinaryFormatter.
 */
using System;
using UnityEngine;

[Serializable]
public class PublishingPlatform
{
	/// <summary>
	/// BinaryFormatter stores enum values by number, so reordering or inserting members changes how
	/// existing config data reads.
	/// </summary>
	public enum PlatformFamily
	{
		Apple_IOS,
		Apple_OSX,
		Android_GPlay,
		Android_Amazon,
		Windows_Phone,
		Windows_Desktop,
		Blackberry,
	}

	public enum PlatformType
	{
		Free,
		Paid,
		Premium
	}

	/// <summary>
	/// Only platformName starts as an empty string; the other strings are null until set.
	/// </summary>
	public string platformName = string.Empty;
	public string applicationName;
	public string bundleID;
	public string applicationID;
	public string SKU;
	public string familyPackageName;
	public string applicationVersion;
	public string bundleCodeVersion;
	public string androidPublicKey;
	public string androidKeystorePassword;
	public string applicationIconPath;

	public string scriptingDefineSymbols;

	public string sulfix;

	public PublishingPlatform.PlatformFamily platformFamily;
	public PublishingPlatform.PlatformType platformType;

	public string googleAnalyticsTrackingCode;

	public bool commited;
}
