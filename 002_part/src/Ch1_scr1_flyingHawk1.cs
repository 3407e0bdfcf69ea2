/*
 * Teaches form switching. After the dialog ends, input is locked and an instruction is shown until
 * U or the change-form key is pressed.
 */
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class Ch1_scr1_flyingHawk1 : TriggerDialogFinished
{
	private	bool turnOn;
	public TriggerBasic messageTrigger;
	
	public Ch1_scr1_flyingHawk1() //Class constructor
	{
	}
	
	public override void dialogFinished()
	{
		turnOn = true;
		Player.canSwitchForm = true;
		Player.inputDisabled = true;
		ScreenMessages.showInstruction(messageTrigger, true);
	}

	public virtual void Update()
	{
		if (turnOn && (HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_U || HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_CHANGEFORM))
		{
			turnOn = false;
			Player.inputDisabled = false;
			ScreenMessages.showInstruction(messageTrigger, false);
			HandlePlayerInput.cancelForces();
			// Forces the change-form key and calls the active form's Player.Update right away, so
			// a U press is handled as change-form.
			HandlePlayerInput.CURRENT_BUTTON_DOWN = HandlePlayerInput.KEY_CHANGEFORM;
			Player.activeFormObject.GetComponent<Player>().Update();
		}
	}
}
