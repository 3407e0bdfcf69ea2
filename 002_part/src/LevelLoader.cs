/*
 * Opens the pause, diary, notes and main menu screens of a level. Only one screen is open at a
 * time; opening pauses the game (SavedSettings.IsGamePaused) and consumes the press, and KEY_A
 * closes the screen again, but for the main menu, the menu scene's standing screen. In the main
 * menu KEY_O starts a new game: it loads newGameScene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LevelLoader : MonoBehaviour {
	public static LevelLoader Current;
	public static string SCREEN_PAUSE = "Pause";
	public static string SCREEN_DIARY = "Diary";
	public static string SCREEN_NOTES = "Notes";
	public static string SCREEN_MENU = "Menu";

	/// <summary>
	/// Name of the open screen, "" when none.
	/// </summary>
	public string openScreen = "";
	/// <summary>
	/// The scene that a new game starts with (the intro), for the main menu's loader.
	/// </summary>
	public string newGameScene;

	public virtual void Awake() {
		Current = this;
	}

	public virtual void OpenPause() {
		open(SCREEN_PAUSE);
	}

	public virtual void OpenPauseDiary() {
		open(SCREEN_DIARY);
	}

	public virtual void OpenPauseNotes() {
		open(SCREEN_NOTES);
	}

	public virtual void OpenMenu() {
		open(SCREEN_MENU);
	}

	public virtual void open(string screen) {
		Debug.Log(":GAME Opening " + screen);
		openScreen = screen;
		SavedSettings.IsGamePaused = true;
		HandlePlayerInput.CURRENT_BUTTON_DOWN = "";
	}

	public virtual void Update() {
		if (openScreen == "") return;
		if (openScreen != SCREEN_MENU && HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_A) {
			Debug.Log(":GAME Closing " + openScreen);
			openScreen = "";
			SavedSettings.IsGamePaused = false;
			HandlePlayerInput.CURRENT_BUTTON_DOWN = "";
		} else if (openScreen == SCREEN_MENU && HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_O) {
			Debug.Log(":GAME New game");
			openScreen = "";
			SavedSettings.IsGamePaused = false;
			Application.LoadLevel(newGameScene);
		}
	}
}
