// A small working replacement of NGUI's Localization and NGUITools, written for this project from
// the calls the game makes. The scene puts one Localization component up and fills its languages
// (one text asset per language, named after it); the chosen one is kept in PlayerPrefs "Language".
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInst;

	// The scene's Localization component, or null when there is none.
	public static Localization instance
	{
		get
		{
			if (mInst == null)
				mInst = FindObjectOfType<Localization>();
			return mInst;
		}
	}

	public TextAsset[] languages;
	string mLanguage;

	// At first read, the saved language, or else the first one, is selected.
	public string currentLanguage
	{
		get
		{
			if (string.IsNullOrEmpty(mLanguage) && !Select(PlayerPrefs.GetString("Language"), false) && languages != null)
				foreach (TextAsset asset in languages)
					if (asset != null && Select(asset.name, false))
						break;
			return mLanguage;
		}
		set { Select(value, true); }
	}

	// Only a language with a text asset can be selected.
	bool Select(string language, bool save)
	{
		if (string.IsNullOrEmpty(language) || languages == null)
			return false;
		foreach (TextAsset asset in languages)
			if (asset != null && asset.name == language)
			{
				mLanguage = language;
				if (save)
					PlayerPrefs.SetString("Language", language);
				return true;
			}
		return false;
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
			go.SetActive(state);
	}
}
