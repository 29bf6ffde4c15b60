// Stand-in for the Google Analytics (V3) plugin, written for this project from the calls the game
// makes (PelroVex). It sends nothing: it logs the session start and each hit with Debug.Log.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public string androidTrackingCode;
	public string IOSTrackingCode;
	public string otherTrackingCode;
	public string productName;
	public string bundleIdentifier;
	public string bundleVersion;

	public void StartSession()
	{
		string code = Application.platform == RuntimePlatform.Android ? androidTrackingCode
			: Application.platform == RuntimePlatform.IPhonePlayer ? IOSTrackingCode : otherTrackingCode;
		Debug.Log("Google Analytics stand-in: StartSession " + code + " " + productName + " " + bundleIdentifier + " " + bundleVersion);
	}

	public void LogEvent(EventHitBuilder builder)
	{
		Debug.Log("Google Analytics stand-in: event " + builder.category + " / " + builder.action + " / " + builder.label);
	}

	public void LogItem(ItemHitBuilder builder)
	{
		Debug.Log("Google Analytics stand-in: item " + builder.name + " " + builder.price.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + builder.currencyCode);
	}
}

public class EventHitBuilder
{
	internal string category, action, label;
	public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
	public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
	public EventHitBuilder SetEventLabel(string eventLabel) { label = eventLabel; return this; }
}

public class ItemHitBuilder
{
	internal string name, currencyCode;
	internal float price;
	public ItemHitBuilder SetName(string itemName) { name = itemName; return this; }
	public ItemHitBuilder SetPrice(float itemPrice) { price = itemPrice; return this; }
	public ItemHitBuilder SetCurrencyCode(string code) { currencyCode = code; return this; }
}
