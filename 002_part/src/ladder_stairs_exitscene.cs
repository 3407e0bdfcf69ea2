/*
 * Hands off to a scene-change trigger, then blocks player input and clears its own isActive.
 */
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class ladder_stairs_exitscene : TriggerBasic
{
	public TriggerChangeScene chSceneLink;
	
	public ladder_stairs_exitscene() //Class constructor
	{
	}
	
	public override void activateTrigger()
	{
		chSceneLink.activateTrigger();
		Player.inputDisabled = true;
		isActive = false;
	}
}
