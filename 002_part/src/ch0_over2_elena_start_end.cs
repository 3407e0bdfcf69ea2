/*
 * Finishes Elena's opening scene. When the dialog ends, it freezes the player and presents the
 * telescope pickup. An O press then resumes her animation, returns control, uses the item, and
 * opens the note 2.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ch0_over2_elena_start_end : TriggerDialogFinished {

	private bool allowTelescopePickup;
	public ItemPickup telescopItem; 
	public TriggerNote triggNote;
	public ch0_over2_elena_start backToAni;
	
	public override void dialogFinished(){
		Player.disableInputAndCollision(true);
		allowTelescopePickup = true;
		telescopItem.triggerEnter();

	}
	 
	public virtual void Update () {
		if(allowTelescopePickup &&
		   HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_O){
			backToAni.elenaAction10();
			Player.disableInputAndCollision(false);
			// Cleared before the rest of the steps so that later presses do nothing.
			allowTelescopePickup = false;
			telescopItem.humanUsesItem();
			StartCoroutine(readNoteAfterPause());
		}
	}

	public virtual IEnumerator readNoteAfterPause(){
		yield return new WaitForSeconds(2.5f);
		triggNote.activateTrigger();	
	}
		 
} 
