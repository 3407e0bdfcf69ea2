/*
 * When the dialog ends, keeps player input and collision disabled and starts the linked dig
 * trigger's showArms coroutine.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ch1_gh3_digging_finishdiag1 : TriggerDialogFinished {
	public ch1_gh3_startdig doorTrig;
	//Dialog finished --first time entering gh1
    public override void dialogFinished() {
		Player.disableInputAndCollision(true);
		this.StartCoroutine(doorTrig.showArms());
    }
}
