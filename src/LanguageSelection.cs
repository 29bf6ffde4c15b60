using UnityEngine;

/// <summary>
/// Attaching this script to a UIPopupList will allow you to change its options to be the list of currently available languages.
/// Selecting an option will switch the localization language to match the selection.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		// Items are replaced only when languages exist; otherwise the existing items stay.
		if (Localization.instance != null && Localization.instance.languages != null && Localization.instance.languages.Length > 0)
		{
			mList.items.Clear();

			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				TextAsset asset = Localization.instance.languages[i];
				// Null entries are skipped, so item positions need not match languages indices.
				if (asset != null) mList.items.Add(asset.name);
			}

			// Set the saved value without triggering the onChange event
			mList.value = Localization.instance.currentLanguage;
		}

		// Subscribing after the initial value is set keeps Start from writing the language back.
		EventDelegate.Add(mList.onChange, OnChange);
	}

	void OnChange ()
	{
		if (Localization.instance != null) Localization.instance.currentLanguage = UIPopupList.current.value;
	}
}
