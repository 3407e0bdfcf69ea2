/*
 * On first entry, turns form switching back off, deactivates and destroys itself, and returns
 * true. Later entries return false, and base.triggerEnter is never called.
 */
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class Ch1_scr1_flyingHawk1b : TriggerBasic
{
	public Ch1_scr1_flyingHawk1b() //Class constructor
	{
	}
	
	public override bool triggerEnter()
	{
		int result;
		if (!triggerEntered)
		{
			isActive = false;
			Player.canSwitchForm = false;
			Debug.Log("(+)triggerEnter" + " (" + this.GetType().ToString() + ")");
			destroy();
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}
}
