/*
 * Opens one of two doors depending on the combination of three switches. Every up or down move
 * calls checkStates. A non-primary switch forwards the call to the action on linkToSwitch1, so
 * only the primary switch reads the three states and moves the doors.
 */
using Boo.Lang;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Ch1_scr1_DoorSwitchUse : TriggerSwitchUse
{
	public bool isPrimary;
	public TriggerSwitch linkToSwitch1;
	public TriggerSwitch linkToSwitch2;
	public TriggerSwitch linkToSwitch3;
	public GameObject leftDoor;
	public GameObject rightDoor;
	public TriggerDoor leftDoorTrigg;
	public TriggerDoor rightDoorTrigg;
	public TriggerMessage leftDoorMessage;
	public TriggerMessage rightDoorMessage;
	
	public Ch1_scr1_DoorSwitchUse() //Class constructor
	{
	}
	
	public override void SwitchUp(bool forced)
	{
		checkStates();
	}
	public override void SwitchDown(bool forced)
	{
		checkStates();
	}
	public virtual void checkStates()
	{
		// linkToSwitch1's switchAction must be a Ch1_scr1_DoorSwitchUse, because the as cast gives
		// null otherwise.
		if (!isPrimary)
		{
			(linkToSwitch1.switchAction as Ch1_scr1_DoorSwitchUse).checkStates();
		}
		else if (!linkToSwitch1.switchState && !linkToSwitch2.switchState && !linkToSwitch3.switchState)
		{
			// With all three switches off, the left door closes with its message on and the right
			// door opens.
			leftDoorTrigg.closeDoor();
			leftDoorMessage.isActive = true;
			rightDoorTrigg.openDoor();
			rightDoorMessage.isActive = false;
		}
		else if (linkToSwitch1.switchState && !linkToSwitch2.switchState && linkToSwitch3.switchState)
		{
			// With switches 1 and 3 on and switch 2 off, the doors swap.
			leftDoorTrigg.openDoor();
			leftDoorMessage.isActive = false;
			rightDoorTrigg.closeDoor();
			rightDoorMessage.isActive = true;
		}
		else
		{
			// Any other combination closes both doors.
			StartCoroutine_Auto(closeBothDoor());
		}
	}

	public virtual IEnumerator closeBothDoor()
	{
		leftDoorMessage.isActive = true;
		rightDoorMessage.isActive = true;
		Debug.Log("close both");
		leftDoorTrigg.closeDoor();
		// The right door closes half a second after the left one.
		yield return new WaitForSeconds(0.5f);
		rightDoorTrigg.closeDoor();
	}
}
