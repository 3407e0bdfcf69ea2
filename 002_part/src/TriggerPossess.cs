/*
 * A trigger the human can use and the ghost can possess. Entering shows msgHuman or msgGhost by
 * form; activating as human calls humanUsesItem (only when there is a human prompt), as ghost
 * possessItem. While possessed the ghost is hidden at the item, player input is off, the camera
 * follows cameraFollowObj and Update calls whilePossessed each frame; pressing the trigger's button
 * again leaves, which shows the ghost where the item is and gives the camera back.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TriggerPossess : TriggerBasic {

	public bool possessable = true;
	public GameObject cameraFollowObj;
	[HideInInspector]
	public string msgHuman = "";
	[HideInInspector]
	public string msgHumanUse = "";
	[HideInInspector]
	public string msgWhilePossesed = "";
	[HideInInspector]
	public string msgGhost = "";
	[HideInInspector]
	public bool isPossessed = false;

	public virtual void Start () {
		myButton = HandlePlayerInput.KEY_O;
		if( !cameraFollowObj ) cameraFollowObj = gameObject;
	}

	public override bool triggerEnter(){
		if( Player.activeForm == Player.FORM_HUMAN ) myButtonMsg = msgHuman;
		else myButtonMsg = possessable ? msgGhost : "";
		return base.triggerEnter();
	}

	public override void activateTrigger(){
		base.activateTrigger();
		if( Player.activeForm == Player.FORM_HUMAN ){
			if( msgHuman != "" ) humanUsesItem();
		}else if( possessable && !isPossessed ) possessItem();
	}

	public virtual void humanUsesItem(){
		ScreenMessages.showShortMessage( msgHumanUse );
	}

	public virtual void possessItem(){
		isPossessed = true;
		Player.canLeavePossessedImmediately = false;
		Player.disableInputAndCollision( true );
		showGhost( false );
		if( !Player.holdOffCameraObjectFollowChange ) MyCamera.objectToFollow = cameraFollowObj;
		ScreenMessages.showInstruction( this, false );
		ScreenMessages.showShortMessage( msgWhilePossesed );
	}

	public virtual void Update () {
		if( isPossessed ) whilePossessed();
	}

	//keeps the hidden ghost on the item and leaves on a new press of the button
	public virtual void whilePossessed(){
		if( !isPossessed || !Player.activeFormObject ) return;
		Vector3 p = Player.activeFormObject.transform.position;
		p.x = cameraFollowObj.transform.position.x;
		p.y = cameraFollowObj.transform.position.y;
		Player.activeFormObject.transform.position = p;
		bool pressed = HandlePlayerInput.CURRENT_BUTTON_DOWN == myButton;
		if( pressed && Player.canLeavePossessedImmediately ){ leavePossessedItem( true ); return; }
		Player.canLeavePossessedImmediately = !pressed;
	}

	public virtual void leavePossessedItem( bool giveInputBack ){
		if( !isPossessed ) return;
		isPossessed = false;
		Rigidbody body = cameraFollowObj.rigidbody;
		if( body ) body.velocity = Vector3.zero;
		showGhost( true );
		if( !Player.holdOffCameraObjectFollowChange ) MyCamera.objectToFollow = Player.activeFormObject;
		Player.nextTriggTime = Time.time + Player.nextTriggTimePause;
		if( giveInputBack ) Player.disableInputAndCollision( false );
	}

	void showGhost( bool visible ){
		if( !Player.activeFormObject ) return;
		Renderer r = Player.activeFormObject.renderer;
		if( r ) r.enabled = visible;
	}

	public override void destroy(){
		leavePossessedItem( true );
		base.destroy();
	}
}
