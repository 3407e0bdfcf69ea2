/*
 * On Awake, reads saved slot 156, the same slot the fireplace checks. If the slot holds anything
 * other than "NA", it enables this object's dialog trigger, disables the basement scene change,
 * enables the door that shows the false-entry message, and unlocks the ACH_FINISHCHAPTER1
 * achievement.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ch1_gh1_afterdigDialog_save : MonoBehaviour {
    public TriggerChangeScene enterBasement;
    public TriggerDoor shopwFalseEnterBasementMsg;
    
    public virtual void Awake() {
        var saved = SavedData.getSavedValue(156);
        if(saved[0]=="NA") return;
		this.gameObject.GetComponent<TriggerDialog>().isActive = true;
		this.enterBasement.isActive = false;
		this.shopwFalseEnterBasementMsg.isActive = true;
		SteamManager.UnlockAchievement(SteamStatsAndAchievements.Achievement_ID.ACH_FINISHCHAPTER1.ToString());
    }
}
