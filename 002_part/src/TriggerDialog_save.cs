/*
 * Saves the progress of a TriggerDialog: ITEM_USED once the needed item was used, ITEM_SHOWED_ONCE
 * once a show-only-once dialog was read. getState gives the recorded state, else the saved one,
 * else null.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerDialog_save : SavedData {
	public const string ITEM_USED = "ITEM_USED";
	public const string ITEM_SHOWED_ONCE = "ITEM_SHOWED_ONCE";

	public virtual string getState() {
		if(stringToSave == null && PlayerPrefs.HasKey(getKey(SAVE_ID))) return getSavedValue(SAVE_ID)[0];
		return stringToSave;
	}

	public virtual void saveState(string value) {
		dispatchEvent(value);
		stringToSave = value;
	}
}
