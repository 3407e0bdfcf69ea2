/*
 * Settings shared by every scene: the player slot whose saves are used, whether the game is
 * paused, and the language saved in PlayerPrefs ("English" when none is saved).
 */
using System;
using UnityEngine;

[Serializable]
public class SavedSettings {
	public static int PlayerId = 1;
	public static bool IsGamePaused = false;

	public static string Language {
		get { return PlayerPrefs.GetString("Language", "English"); }
	}
}
