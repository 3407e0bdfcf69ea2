/*
 * Records "y" once its item is picked up; when a saved state is loaded, it disables the ItemPickup
 * trigger and hides the item's parent object.
 */
using System;

[System.Serializable]
public class ItemPickup_save : SavedData {
	
	//EventArg
    public override void dispatchEvent(string evt) { 
        base.dispatchEvent(evt);
		if(evt=="done") this.stringToSave = "y";
    }
	
	//Does Code To Be Executed While Loading
    public override void loadMyState(String[] arr) {
        var itemPickup = GetComponent<ItemPickup>(); 
		itemPickup.isActive = false;
		this.transform.parent.gameObject.SetActive(false);
    }
}
