/*
 * Lets the player climb down off a dresser. activateTrigger frees the parent's rigidbody, turns
 * the two referenced colliders into triggers, snaps the player to the height of the third
 * reference and plays the climb-down animation, reversing TriggerClimbUp's setup. When that
 * animation completes, onClimbAniFinished gives control back and unhooks itself.
 */
using UnityEngine;

[System.Serializable]
public class TriggerClimbDown : TriggerBasic {

	// Use this for initialization
	public virtual void Start () {
		myButton = HandlePlayerInput.KEY_TRIGGER_DOWN;
		myButtonMsg = "ppress "+myButton+" to climb down the dresser.";
	}
	
	// Called when the climb animation has finished
	public virtual void onClimbAniFinished () {
		Player.disableInputAndCollision(false);
		WW_ManageTriggersEvents.releaseAllActiveTriggers();
		
		//Remove its event
		Player.activeAniSpriteAnimator.AnimationCompleted  = null;
	}

	public override void activateTrigger () {
		
		//Make the drawer dynamic so that elana is always on top of it
		transform.parent.gameObject.rigidbody.isKinematic = false;

		//Remove the collider for being able to climb from the drawers
		references[0].collider.isTrigger = true;
		references[1].collider.isTrigger = true;
		
		Player.disableInputAndCollision(true);
		
		//Drop elena a bit
		float dropToY = references[2].transform.position.y;
		Vector3 v = Player.activeFormObject.transform.position;
		v.y = dropToY;
		Player.activeFormObject.transform.position = v;
		
		//Change animation
		Player.changeAnimation("ClimbDown");
		
		//Add animation completed event
		Player.activeAniSpriteAnimator.AnimationCompleted = 
			(sprite, clipId)=> onClimbAniFinished();
	}
}
