/*
 * Saves "y" on "done". On load, it puts this object's TriggerSwitch into its used state: inactive,
 * not possessable, and showing the "A_switch_on" sprite.
 */
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class Ch1_scr1_PulleyDoorSwitch_save : SavedData
{
	public Ch1_scr1_PulleyDoorSwitch_save() //Class constructor
	{
	}
	
	public override void dispatchEvent(string evt)
	{
		base.dispatchEvent(evt);
		if (evt == "done")
		{
			stringToSave = "y";
		}
	}

	public override void loadMyState(string[] arr)
	{
		TriggerSwitch switchH = GetComponent<TriggerSwitch>();
		switchH.isActive = false;
		switchH.possessable = false;
		switchH.sprite.SetSprite("A_switch_on");
	}
}
