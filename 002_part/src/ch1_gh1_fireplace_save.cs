/*
 * Records "y" once the fireplace opens. On load, it first replays the end of the Alonzo dialog and
 * then opens the fireplace at once, with no fire-out or slide animation.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ch1_gh1_fireplace_save : SavedData {
	//EventArg
    public override void dispatchEvent(String evt) { 
        base.dispatchEvent(evt);
		if(evt=="done") this.stringToSave = "y";
    }
	
	//Does Code To Be Executed While Loading
    public override void loadMyState(String[] arr) {
		Debug.Log("FIREPLACE LOADING!");
		this.alonzoDialogFinished.dialogFinished();
        var firePlace = this.GetComponent<ch1_gh1_fireplace>(); 
		firePlace.openFirePlace();
    }
	
	
	public ch1_gh1_alonzo_dialog_finish alonzoDialogFinished;
}
