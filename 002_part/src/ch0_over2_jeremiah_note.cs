/*
 * Enables the note trigger at scene start only when getInvItem reports a KEYBLOODY item.
 */
using UnityEngine;

[System.Serializable]
public class ch0_over2_jeremiah_note : MonoBehaviour {

	public TriggerNote triggerNote;

	// Use this for initialization
	void Start () {
		if( Inventory.getInvItem( ""+ItemPickup.itemType.KEYBLOODY , true ) ){
			triggerNote.isActive = true;
		}	
		 
	}
	 
	 void Main () {
	 
	}
}
