/*
 * Loads the build's publishing settings from a bundled binary resource into one static
 * PublishingPlatform that other code reads. Awake keeps the host object alive across scene loads,
 * then deserializes the PlatformConfig text asset with a BinaryFormatter. That formatter's binder
 * admits only PublishingPlatform and its two nested enums. A missing asset or a failed read is
 * only logged and leaves publishingPlatform unassigned here. DebugPrint dereferences every field,
 * so call it after a successful load.
 */
using UnityEngine;
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class PublishSettingsController : MonoBehaviour
{
	/// <summary>
	/// Set by DeserializePlatformConfig, and null before that succeeds.
	/// </summary>
	public static PublishingPlatform publishingPlatform;

	/// <summary>
	/// Any type name in the stream other than the three listed makes BindToType throw, which aborts
	/// Deserialize. The assembly name is ignored, so a match on the full type name alone is enough.
	/// </summary>
	private sealed class PlatformConfigBinder : SerializationBinder
	{
		public override Type BindToType (string assemblyName, string typeName)
		{
			if (typeName == typeof(PublishingPlatform).FullName)
				return typeof(PublishingPlatform);
			if (typeName == typeof(PublishingPlatform.PlatformFamily).FullName)
				return typeof(PublishingPlatform.PlatformFamily);
			if (typeName == typeof(PublishingPlatform.PlatformType).FullName)
				return typeof(PublishingPlatform.PlatformType);
			throw new SerializationException ("Unexpected type in PlatformConfig: " + typeName);
		}
	}

	private void Start ()
	{
	}

	private void Awake ()
	{
		DontDestroyOnLoad (gameObject);

		DeserializePlatformConfig ();
	}

	public static void DebugPrint ()
	{
        string str = "--------------------------------------------\nPublishSettingsController: DebugPrint()";
        str = str + "\nPublishingPlatform.platformName = " + publishingPlatform.platformName;
        str = str + "\nPublishingPlatform.applicationName = " + publishingPlatform.applicationName;
        str = str + "\nPublishingPlatform.bundleID = " + publishingPlatform.bundleID;
        str = str + "\nPublishingPlatform.applicationID = " + publishingPlatform.applicationID;
        str = str + "\nPublishingPlatform.SKU = " + publishingPlatform.SKU;
        str = str + "\nPublishingPlatform.familyPackageName = " + publishingPlatform.familyPackageName;
        str = str + "\nPublishingPlatform.applicationVersion = " + publishingPlatform.applicationVersion;
        str = str + "\nPublishingPlatform.bundleCodeVersion = " + publishingPlatform.bundleCodeVersion;
        str = str + "\nPublishingPlatform.androidPublicKey = " + publishingPlatform.androidPublicKey;
        // The keystore password is masked: a null or empty value prints nothing, and anything else
        // prints eight asterisks.
        str = str + "\nPublishingPlatform.androidKeystorePassword = " + (string.IsNullOrEmpty (publishingPlatform.androidKeystorePassword) ? string.Empty : "********");
        str = str + "\nPublishingPlatform.applicationIconPath = " + publishingPlatform.applicationIconPath;
        str = str + "\nPublishingPlatform.scriptingDefineSymbols = " + publishingPlatform.scriptingDefineSymbols;
        str = str + "\nPublishingPlatform.sulfix = " + publishingPlatform.sulfix;
        str = str + "\nPublishingPlatform.platformFamily = " + publishingPlatform.platformFamily.ToString();
        str = str + "\nPublishingPlatform.platformType = " + publishingPlatform.platformType.ToString();
        str = str + "\nPublishingPlatform.googleAnalyticsTrackingCode = " + publishingPlatform.googleAnalyticsTrackingCode;
        str += "--------------------------------------------\n";
		Debug.Log (str);
	}

	private void DeserializePlatformConfig ()
	{
		TextAsset textAsset = (TextAsset)Resources.Load ("PlatformConfig");
		if (textAsset) {

			try {
				Stream serializationStream = new MemoryStream (textAsset.bytes);
				BinaryFormatter binaryFormatter = new BinaryFormatter ();
				binaryFormatter.Binder = new PlatformConfigBinder ();
				// The stream's root object must be a PublishingPlatform. A root of another type
				// the binder accepts, such as one of the enums, makes this cast throw, and the
				// catch logs it.
				publishingPlatform = (PublishingPlatform)binaryFormatter.Deserialize (serializationStream);
				serializationStream.Close ();
			} catch (Exception e) {
				Debug.LogError ("PlatformConfig.bytes Exception: " + e.Message);
			}

			Debug.Log ("PublishSettingsController Loaded!!");
		} else {
			Debug.LogError ("PlatformConfig.bytes not found");
		}
	}
}
