/*
 * Base of every *_save component: one saved slot per object, numbered by SAVE_ID. Subclasses
 * record their state in stringToSave from dispatchEvent and restore it in loadMyState. Awake
 * registers the object with SaveLoadObjectState, which writes what it recorded when the scene is
 * left; Start hands it its saved values, if any. Values live in PlayerPrefs under
 * "Player<PlayerId>_Save_<SAVE_ID>", several values joined by '|'.
 */
using System;
using UnityEngine;

[Serializable]
public class SavedData : MonoBehaviour {
	public int SAVE_ID;
	/// <summary>
	/// The state to write; null until dispatchEvent records one, so nothing is written for it.
	/// </summary>
	[HideInInspector]
	public string stringToSave;

	public virtual void Awake() {
		SaveLoadObjectState.register(this);
	}

	public virtual void Start() {
		SaveLoadObjectState.loadState(this);
	}

	public virtual void dispatchEvent(string evt) {
		Debug.Log(":SAVEDATA Event '" + evt + "' at SAVE_ID " + SAVE_ID);
	}

	public virtual void dispatchEvent() {}

	public virtual void loadMyState(string[] arr) {}

	public static string getKey(int id) {
		return "Player" + SavedSettings.PlayerId + "_Save_" + id;
	}

	/// <summary>
	/// The saved values of slot id, or { "NA" } when nothing is saved there.
	/// </summary>
	public static string[] getSavedValue(int id) {
		if(!PlayerPrefs.HasKey(getKey(id))) return new string[] { "NA" };
		return PlayerPrefs.GetString(getKey(id)).Split('|');
	}

	public static string getChapter() {
		return PlayerPrefs.GetString("Player" + SavedSettings.PlayerId + "_Chapter", "Chapter 1");
	}
}
