/*
 * Loads a translation table for the language saved in PlayerPrefs and answers lookups from it.
 * Awake stores the instance in Current and calls LoadLanguage. LoadLanguage turns the saved name
 * into an asset name, looks for that asset first in the languages array and then in Resources, and
 * passes the found TextAsset to Load. Load parses the asset into the static dictionary that
 * GetText reads, so every caller shares the same lookups.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class GameLocalizer : MonoBehaviour {
	public TextAsset[] languages;
	[NonSerialized]
	public static GameLocalizer Current;
	public bool awaken = false;

	[NonSerialized]
	private static Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	[NonSerialized]
	public static string mLanguage = "none";

	public virtual void Awake() {
		Current = this;
		LoadLanguage();
	}

	public virtual bool LoadLanguage() {
		string languageName = PlayerPrefs.GetString("Language", "English");
		// "English" gives "en", so the asset searched for is "WW_en_game".
		string languageCode = languageName.Substring(0, 2).ToLower();
		// load the assets
		string assetName = "WW_" + languageCode + "_game";
		Debug.Log(":GAME Loading language..." + assetName);
		// Skips all work when that asset is already the loaded one.
		if (mLanguage != assetName) {
			if (languages != null) {
				int index = 0;
				while (index < languages.Length) {
					TextAsset asset = languages[index];
					if (asset != null) {
						if (asset.name == assetName) {
							Load(asset);
							return true;
						}
					}
					index++;
				}
			}
			TextAsset resource = Resources.Load(assetName, typeof(TextAsset)) as TextAsset;
			if (resource != null) {
				Load(resource);
				return true;
			}
			else {
				Debug.LogError("Either the language is null, or it wasn't found. '" + assetName + "'");
				mDictionary.Clear();
				mLanguage = "none";
				PlayerPrefs.DeleteKey("GameLanguage");
			}
		}
		return false;
	}

	public static string GetText(string key) {
		if (key == string.Empty) {
			return string.Empty;
		}
		else {
			if (mDictionary.ContainsKey(key) == false) {
				Debug.LogWarning("GameLocalization key not found: '" + key + "' [" + mLanguage + "]");
				// A missing key comes back unchanged, so untranslated text shows its key.
				return key;
			}
			else {
				return mDictionary[key];
			}
		}
	}

	public virtual void Load(TextAsset asset) {
		mLanguage = asset.name;
		PlayerPrefs.SetString("GameLanguage", mLanguage);
		ByteReader reader = new ByteReader(asset);
		mDictionary = reader.ReadDictionary();
	}
}
