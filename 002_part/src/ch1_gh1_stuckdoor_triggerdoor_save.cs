/*
 * Records "y" once the stuck door is used. On load, it disables the door trigger and its floor
 * switch, sets the "<doorSpriteID>_open" sprite when loadDoorSprite returns true, and hides the
 * door's first reference object.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ch1_gh1_stuckdoor_triggerdoor_save : SavedData {

	//EventArg
    public override void dispatchEvent(String evt) { 
        base.dispatchEvent(evt);
		if(evt=="done") this.stringToSave = "y";
    }
	
	//Does Code To Be Executed While Loading
    public override void loadMyState(String[] arr) {
        var triggerDoor = this.GetComponent<ch1_gh1_stuckdoor_triggerdoor>();
        triggerDoor.isActive = false;
		triggerDoor.linkToTriggerFloorSwitch.isActive = false;
		if(triggerDoor.loadDoorSprite()) triggerDoor.doorSprite.SetSprite(triggerDoor.doorSpriteID+"_open");
		triggerDoor.references[0].SetActive(false);
    }
}
