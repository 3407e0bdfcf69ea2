// Stand-in for the NGUI asset: Localization and ByteReader. Not the asset; a small replacement written from the
// game's calls. Localization only keeps the language that the game names; the game's own GameLocalizer reads its
// text tables through ByteReader.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Localization : MonoBehaviour {
	static Localization current;

	// The live instance, made on a kept GameObject when there is none.
	public static Localization instance {
		get {
			if (!current) {
				GameObject go = new GameObject("Localization");
				DontDestroyOnLoad(go);
				current = go.AddComponent<Localization>();
			}
			return current;
		}
	}

	public string currentLanguage { get; set; }

	public virtual void Awake() { if (!current) current = this; }
}

// Reads "key = value" lines: blank lines and lines starting with // are skipped, key and value are trimmed, the
// value runs to the end of the line (it may hold '='), and a written "\n" stays as those two characters.
public class ByteReader {
	string content;

	public ByteReader(byte[] bytes) { content = Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); }
	public ByteReader(TextAsset asset) : this(asset.bytes) { }

	public Dictionary<string, string> ReadDictionary() {
		Dictionary<string, string> dict = new Dictionary<string, string>();
		foreach (string raw in content.Split('\n')) {
			string line = raw.Trim();
			int eq = line.IndexOf('=');
			if (line.Length == 0 || line.StartsWith("//") || eq < 0) continue;
			dict[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
		}
		return dict;
	}
}
