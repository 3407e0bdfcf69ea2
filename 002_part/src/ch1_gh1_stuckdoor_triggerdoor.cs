/*
 * A door that, on each trigger entry, counts as needing an item while its linked floor switch is
 * being pushed. In that case the base door's no-item message and sound, set in Start to
 * doorIsStuckMsg and the close sound, apply instead of opening. When activated, it disables the
 * floor switch and saves "done" before the base door acts.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ch1_gh1_stuckdoor_triggerdoor : TriggerDoor {
    public TriggerFloorSwitch linkToTriggerFloorSwitch;
    public String doorIsStuckMsg;
    
    public override void Start() {
        base.Start();
        base.itemMsgWhenNoItem = this.doorIsStuckMsg;
        base.itemSoundWhenNoItem = this.doorCloseAudio;
    }
    
    public override bool triggerEnter() {
        if(this.linkToTriggerFloorSwitch.isBeingPushed()) {
            base.needItemToActivate = true;
        }
        else base.needItemToActivate = false;
        return base.triggerEnter();
    }

    public override void activateTrigger() {
        this.linkToTriggerFloorSwitch.isActive = false;
        this.GetComponent<SavedData>().dispatchEvent("done");
        base.activateTrigger();
    }
}
