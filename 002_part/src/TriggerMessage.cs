/*
 * A trigger that only shows a text: its button, chosen by activatesWith, shows the prompt
 * buttonMessage, and activating it shows triggerMessage as a short screen message. Start may be
 * called again after triggerMessage or the button has been changed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TriggerMessage : TriggerBasic {

	public enum buttonActivatesTrigger { O, U, Y, A, UP, DOWN, LEFT, RIGHT, NA }
	public buttonActivatesTrigger activatesWith = buttonActivatesTrigger.O;
	public string buttonMessage = "";
	public string triggerMessage = "";

	public virtual void Start () {
		myButton = buttonKey( activatesWith );
		myButtonMsg = buttonMessage == "" ? "" : ScreenMessages.getFormatedMessageWithColors( buttonMessage, myButton );
	}

	public static string buttonKey( buttonActivatesTrigger b ){
		switch( b ){
			case buttonActivatesTrigger.O: return HandlePlayerInput.KEY_O;
			case buttonActivatesTrigger.U: return HandlePlayerInput.KEY_U;
			case buttonActivatesTrigger.Y: return HandlePlayerInput.KEY_Y;
			case buttonActivatesTrigger.A: return HandlePlayerInput.KEY_A;
			case buttonActivatesTrigger.UP: return HandlePlayerInput.KEY_TRIGGER_UP;
			case buttonActivatesTrigger.DOWN: return HandlePlayerInput.KEY_TRIGGER_DOWN;
			case buttonActivatesTrigger.LEFT: return HandlePlayerInput.KEY_TRIGGER_LEFT;
			case buttonActivatesTrigger.RIGHT: return HandlePlayerInput.KEY_TRIGGER_RIGHT;
		}
		return HandlePlayerInput.KEY_TRIGGER_NA;
	}

	public override void activateTrigger(){
		base.activateTrigger();
		ScreenMessages.showShortMessage( triggerMessage );
	}
}
