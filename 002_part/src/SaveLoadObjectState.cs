/*
 * Keeps the SavedData objects of the current scene. saveAllAndClean writes what each one recorded
 * to PlayerPrefs and lists its id under "Player<PlayerId>_SavedIds", so deleteAll can remove every
 * saved state (and the saved notes and the door to spawn at). The scene's instance writes them when
 * the scene is left by any load, a door or a death reload, and forgets the scene's objects. loadState
 * gives a SavedData its saved values and marks the trigger beside it as loaded from a saved state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SaveLoadObjectState : MonoBehaviour {
	private static List<SavedData> registered = new List<SavedData>();

	private static string indexKey() {
		return "Player" + SavedSettings.PlayerId + "_SavedIds";
	}

	public static void register(SavedData data) {
		if(!registered.Contains(data)) registered.Add(data);
		markLoaded(data);
	}

	public static void loadState(SavedData data) {
		if(!PlayerPrefs.HasKey(SavedData.getKey(data.SAVE_ID))) return;
		Debug.Log(":SAVEDATA Loading SAVE_ID " + data.SAVE_ID);
		markLoaded(data);
		data.loadMyState(SavedData.getSavedValue(data.SAVE_ID));
	}

	private static void markLoaded(SavedData data) {
		TriggerBasic trigger = data.GetComponent<TriggerBasic>();
		if(trigger && PlayerPrefs.HasKey(SavedData.getKey(data.SAVE_ID))) trigger.loadedFromSavedState = true;
	}

	public static void saveAllAndClean(bool clean) {
		string ids = PlayerPrefs.GetString(indexKey(), ",");
		foreach(SavedData data in registered) {
			if(data.stringToSave == null) continue;
			PlayerPrefs.SetString(SavedData.getKey(data.SAVE_ID), data.stringToSave);
			if(!ids.Contains("," + data.SAVE_ID + ",")) ids += data.SAVE_ID + ",";
		}
		PlayerPrefs.SetString(indexKey(), ids);
		PlayerPrefs.Save();
		if(clean) registered.Clear();
	}

	public virtual void OnDestroy() {
		saveAllAndClean(true);
	}

	public static void deleteAll() {
		foreach(string id in PlayerPrefs.GetString(indexKey(), ",").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)) {
			PlayerPrefs.DeleteKey(SavedData.getKey(int.Parse(id)));
		}
		PlayerPrefs.DeleteKey(indexKey());
		PlayerPrefs.DeleteKey("Player" + SavedSettings.PlayerId + "_Notes");
		PlayerPrefs.DeleteKey("Player" + SavedSettings.PlayerId + "_DoorId");
		PlayerPrefs.Save();
	}
}
