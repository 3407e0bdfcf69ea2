/*
 * Progress kept across scenes: the ids of the notes found, stored in PlayerPrefs under
 * "Player<PlayerId>_Notes" as ",1,5,". Current is created when first asked for.
 */
using System;
using UnityEngine;

[Serializable]
public class GameData {
	private static GameData current;

	public static GameData Current {
		get {
			if(current == null) current = new GameData();
			return current;
		}
	}

	public static implicit operator bool(GameData data) {
		return (object)data != null;
	}

	public virtual void SaveNote(int noteId) {
		string key = "Player" + SavedSettings.PlayerId + "_Notes";
		string notes = PlayerPrefs.GetString(key, ",");
		if(!notes.Contains("," + noteId + ",")) PlayerPrefs.SetString(key, notes + noteId + ",");
	}
}
