/*
 * On activation, runs the base handling, blocks player input and collision, releases every active
 * trigger, then starts the linked dialog.
 */
using UnityEngine;

[System.Serializable]
public class ch0_over2_mansionDialog : TriggerMessage {

	public TriggerDialog dialog;

	public override void activateTrigger( ){
		base.activateTrigger();
		 
		Player.disableInputAndCollision(true); // tmp Blocker
		WW_ManageTriggersEvents.releaseAllActiveTriggers();
		dialog.activateTrigger();
	}
 
}
