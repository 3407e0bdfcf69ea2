/*
 * The well the ghost possesses; once canMove is set, left and right input slide it sideways at
 * 0.5 units per second. Possessed while it cannot move yet, it starts its linked dialog, whose
 * pages take the button presses: none of them leaves the well until the dialog lets it move.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ch1_well_move : TriggerPossess {

	public bool canMove = false;
	public TriggerDialog dialog;

	public override void Start () {
		base.Start();
		msgGhost = ScreenMessages.getFormatedMessageWithColors( "TRIGGER_WELL_POSSESS", myButton );
		msgWhilePossesed = ScreenMessages.getFormatedMessageWithColors( "TRIGGER_WELL_HOWTOUSE" );
	}

	public override void possessItem(){
		base.possessItem();
		if( !canMove && dialog ) dialog.activateTrigger();
	}

	public override void whilePossessed(){
		Rigidbody body = cameraFollowObj.rigidbody;
		if( body ){
			float x = 0;
			if( canMove && HandlePlayerInput.FORCE_LEFT_GHOST != 0 ) x = -0.5f;
			else if( canMove && HandlePlayerInput.FORCE_RIGHT_GHOST != 0 ) x = 0.5f;
			body.velocity = new Vector3( x, 0, 0 );
		}
		if( !canMove && dialog ) Player.canLeavePossessedImmediately = false;
		base.whilePossessed();
	}
}
