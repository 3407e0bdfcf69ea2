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
using Boo.Lang.Runtime;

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
		string s = default(string);
		string f = PlayerPrefs.GetString("Language", "English");
		// "English" gives "en", so the asset searched for is "WW_en_game".
		string v = f.Substring(0, 2).ToLower();
		// load the assets
		s = "WW_" + v + "_game";
		Debug.Log((":GAME Loading language..." + s));
		// Skips all work when that asset is already the loaded one.
		if ((mLanguage != s)) {
			if ((RuntimeServices.EqualityOperator(languages, null) == false)) {
				int index = 0;
				while ((index < languages.Length)) {
					TextAsset o = languages[index];
					if ((o != null)) {
						if ((o.name == s)) {
							Load(o);
							return true;
						}
					}
					index++;
				}
			}
			TextAsset p = Resources.Load(s, typeof(TextAsset)) as TextAsset;
			if ((p != null)) {
				Load(p);
				return true;
			}
			else {
				Debug.LogError((("Either the language is null, or it wasn't found. '" + s) + "'"));
				mDictionary.Clear();
				mLanguage = "none";
				PlayerPrefs.DeleteKey("GameLanguage");
			}
		}
		return false;
	}

	public static string GetText(string key) {
		if ((key == string.Empty)) {
			return string.Empty;
		}
		else {
			string val = default(string);
			if ((mDictionary.ContainsKey(key) == false)) {
				Debug.LogWarning((((("GameLocalization key not found: '" + key) + "' [") + mLanguage) + "]"));
				// A missing key comes back unchanged, so untranslated text shows its key.
				return key;
			}
			else {
				val = ((string)(mDictionary[key])); 
				return val;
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
