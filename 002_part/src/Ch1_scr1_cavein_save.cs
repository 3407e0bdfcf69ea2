/*
 * Saves "k" on "done" without calling base.dispatchEvent.
 */
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class Ch1_scr1_cavein_save : SavedData
{
	public Ch1_scr1_cavein_save() //Class constructor
	{
	}
	
	public override void dispatchEvent(string evt)
	{
		if (evt == "done")
		{
			stringToSave = "k";
		}
	}

	public override void loadMyState(string[] arr)
	{
		// On load, places the graphics at endY and deactivates the trigger, so the cave-in stays
		// collapsed.
		Ch1_scr1_caveinTrigger trigg = GetComponent<Ch1_scr1_caveinTrigger>();
		Vector3 graphicsPos = trigg.caveinGraphics.transform.localPosition;
		graphicsPos.y = trigg.endY;
		trigg.caveinGraphics.transform.localPosition = graphicsPos;
		trigg.isActive = false;
	}
}
