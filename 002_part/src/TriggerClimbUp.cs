/*
 * Lets the player climb onto a dresser. activateTrigger makes the parent rigidbody kinematic,
 * makes the two referenced colliders solid, freezes input and plays the climb-up animation with a
 * completion callback. onClimbAniFinished then restores control, repositions the player on top and
 * removes the callback.
 */
using UnityEngine;

[System.Serializable]
public class TriggerClimbUp : TriggerBasic {

	// Use this for initialization
	public virtual void Start () {
		myButton = HandlePlayerInput.KEY_TRIGGER_UP;
		myButtonMsg = "ppress "+myButton+" to climb up the dresser.";
	}
	
	// Called when the climb animation has finished
	public virtual void onClimbAniFinished () {
		Player.disableInputAndCollision(false);
		WW_ManageTriggersEvents.releaseAllActiveTriggers();
		
		//We need to force elena farther over the object as if would appear she hasn't move
		//this seems to happen more readily on machines with slower framerates...?
		float moveOnXAxi = Player.activeFormObject.transform.position.x + (0.15f * Player.activeAniSpriteAnimator.Sprite.scale.x);
		Vector3 v = Player.activeFormObject.transform.position;
		v.x = moveOnXAxi;
		Player.activeFormObject.transform.position = v;
		
		//Address another problem where if you go back to the dresser and climb, she appears below
		//the bedground, so we need to reposition her above the land she should be walking on
		float topY = references[2].transform.position.y;
		Vector3 pos = Player.activeFormObject.transform.position;
		pos.y = topY;
		Player.activeFormObject.transform.position = pos;
		
		//Remove its event
		Player.activeAniSpriteAnimator.AnimationCompleted  = null;
	}

	public override void activateTrigger () {
		
		// Releasing the triggers first leaves no other trigger active during the climb.
		WW_ManageTriggersEvents.releaseAllActiveTriggers();
		
		//Make the drawer static so that elana can climb it
		transform.parent.gameObject.rigidbody.isKinematic = true;
		
		//Add the collider for being able to climb from the drawers
		references[0].collider.isTrigger = false;
		references[1].collider.isTrigger = false;
		
		Player.disableInputAndCollision(true);
		
		//Change animation
		Player.changeAnimation("ClimbUp");
		
		//Add animation completed event
		Player.activeAniSpriteAnimator.AnimationCompleted = 
			(sprite, clipId)=> onClimbAniFinished();
	}
}
