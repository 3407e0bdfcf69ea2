/*
 * When the dialog ends, hands input back to the player and calls moveGhost(true) on the dialog on
 * the same object to resume its walk.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ch1_gh2_moving_ghost_dialog_finish : TriggerDialogFinished {
	//Dialog finished --first time entering gh1
    public override void dialogFinished() {
		Player.disableInputAndCollision(false);
        this.GetComponent<ch1_gh2_moving_ghost_dialog>().moveGhost(true);
    }
}
