/*
 * A lever the ghost possesses and then moves: up turns it on ("A_switch_on") and calls
 * switchAction.SwitchUp, down turns it off ("A_switch_off") and calls SwitchDown.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TriggerSwitch : TriggerPossess {

	public bool switchState = false;
	public TriggerSwitchUse switchAction;
	public tk2dSprite sprite;

	public override void Start () {
		base.Start();
		msgGhost = ScreenMessages.getFormatedMessageWithColors( "TRIGGER_SWITCH_POSSESS", myButton );
		msgWhilePossesed = ScreenMessages.getFormatedMessageWithColors( "TRIGGER_SWITCH_HOWTOUSE" );
	}

	public override void whilePossessed(){
		if( isPossessed ){
			if( HandlePlayerInput.FORCE_UP_GHOST != 0 && !switchState ) setSwitch( true );
			else if( HandlePlayerInput.FORCE_DOWN_GHOST != 0 && switchState ) setSwitch( false );
		}
		base.whilePossessed();
	}

	public virtual void setSwitch( bool state ){
		switchState = state;
		if( sprite ) sprite.SetSprite( state ? "A_switch_on" : "A_switch_off" );
		if( !switchAction ) return;
		if( state ) switchAction.SwitchUp();
		else switchAction.SwitchDown();
	}
}
