/*
 * Saves "y|y" when the "done" event arrives.
 */
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class ch1_gh3_startdig_save : SavedData
{
	public GameObject[] disableObjs;
	
	public ch1_gh3_startdig_save() //Class constructor
	{
	}
	
	public override void dispatchEvent(string evt)
	{
		base.dispatchEvent(evt);
		if (evt == "done")
		{
			stringToSave = "y|y";
		}
	}

	public override void loadMyState(string[] arr)
	{
		// On load, arr is ignored and every object in disableObjs is deactivated.
		int i = 0;
		int len = disableObjs.Length;
		while (i < len)
		{
			disableObjs[i].SetActive(false);
			i++;
		}
	}
}
