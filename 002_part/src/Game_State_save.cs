/*
 * Saves the inventory as one string of separator-terminated entries, each the inventory key
 * followed by a slot ID. On load, each line starting with a registered key is cut after that key
 * and the rest is added back as an inventory item.
 */
using System ;
using System.Linq ;
using UnityEngine;

[System.Serializable]
public class Game_State_save : SavedData
{
	private string SEPARATOR = "|" ;
	private string KEY_INVENTORY = "WW_INVENTORY";
	/// <summary>
	/// Prefixes recognised on load; only the inventory key is registered.
	/// </summary>
	private UnityScript.Lang.Array KEYS;
	
	public Game_State_save()
	{
		KEYS = new UnityScript.Lang.Array(KEY_INVENTORY);
	}
	
	public override void dispatchEvent(){
		base.dispatchEvent("GAME_STATE_SAVE");
		string inventoryState = "";
		for(int i=0; i<Inventory.slotsAll.Count(); i++){
			// Two slots with IDs A and B give "WW_INVENTORYA|WW_INVENTORYB|", ending in the
			// separator.
			inventoryState += KEY_INVENTORY + Inventory.slotsAll[i].slotID + SEPARATOR ;
		}
		Debug.Log(":SAVEDATA PREPARING TO SAVE GAME STATE:" + inventoryState + ", at SAVE_ID 1");
		stringToSave = inventoryState;
	}
	
	public override void loadMyState(string[] arr){
		Debug.Log(":SAVEDATA -_-_-_ Loading game state...");
		// The last array element is never read.
		for(int i = 0; i<arr.Count()-1; i++){
 			string line = arr[i] ;
			for(int j=0; j<KEYS.length; j++){
			    string key = KEYS[j] as string;
				if(line.Substring(0,key.Length) == key){
				    string val = line.Substring(key.Length);
					if (key == KEY_INVENTORY){
						Inventory.addInvItem(val);	
					} else {
						Debug.LogWarning("Don't know what to do with this saved value:" + val);
					}
				}
			}
			
		}
	
	}
}
