/*
 * Saves "y" on "done". On load, it ignores the saved values and sets haveNeededItem on this
 * object's TriggerDialog.
 */
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class Ch1_scr1_anastasio_save : SavedData
{
	
	public Ch1_scr1_anastasio_save() //Class constructor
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
		TriggerDialog trigg = GetComponent<TriggerDialog>();
		trigg.haveNeededItem = true;
	}
}
