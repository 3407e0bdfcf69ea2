/*
 * When the dialog ends, marks this object's SavedData "done" and then hands input and collision
 * back to the player.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ch1_gh1_afterDialog_finishDialog : TriggerDialogFinished {
	//Dialog finished --first time entering gh1
    public override void dialogFinished() {
        this.gameObject.GetComponent<SavedData>().dispatchEvent("done");
		Player.disableInputAndCollision(false);
    }
}
