/*
 * A ladder end: the human presses down (climbDown) or up to climb to climbTo at Player.ladderSpeed
 * units per second, with input off while climbing. Climbing down works only while canClimbDown.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

[System.Serializable]
public class TriggerLadderClimb : TriggerBasic {

	public bool climbDown = true;
	public bool canClimbDown = true;
	public Transform climbTo;

	public virtual void Start () {
		myButton = climbDown ? HandlePlayerInput.KEY_TRIGGER_DOWN : HandlePlayerInput.KEY_TRIGGER_UP;
		myButtonMsg = "";
	}

	public override void activateTrigger(){
		if( climbDown && !canClimbDown ) return;
		base.activateTrigger();
		if( !climbTo ) return;
		GameObject body = Player.activeFormObject;
		Vector3 target = climbTo.position;
		target.z = body.transform.position.z;
		WW_ManageTriggersEvents.releaseAllActiveTriggers();
		Player.disableInputAndCollision( true );
		Player.isClimbingStairs = true;
		float time = Vector3.Distance( body.transform.position, target ) / Player.ladderSpeed;
		HOTween.To( body.transform, time, new TweenParms().Prop( "position", target )
			.OnComplete( delegate() {
				Player.isClimbingStairs = false;
				Player.disableInputAndCollision( false );
			}));
	}
}
