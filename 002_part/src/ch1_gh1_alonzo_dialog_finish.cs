/*
 * Keeps the playing Alonzo object hidden until the dialog ends. It then starts putting out the
 * fireplace fire, deactivates the root of its parent hierarchy, shows the Alonzo object and plays
 * its audio, disables this dialog trigger, releases all active triggers and clears its instruction
 * message. The fireplace save calls the same dialogFinished on load to rebuild this state.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ch1_gh1_alonzo_dialog_finish : TriggerDialogFinished {
	public GameObject alonzoPlaying;
    public ch1_gh1_fireplace firePlaceLink;
	public bool waitingForFireplaceToOpen = true;
	
	//Does Code To Be Executed Once Game Starts
    public virtual void Awake() {
        this.alonzoPlaying.SetActive(false);
    }
	
	//Does Code While Game Updates
    public virtual void Update() { }
	
	//Dialog finished --first time entering gh1
    public override void dialogFinished() {
		this.firePlaceLink.turnOffTheFire();
		this.transform.parent.root.gameObject.SetActive(false);
		this.alonzoPlaying.SetActive(true);
		this.alonzoPlaying.audio.Play();
		this.gameObject.GetComponent<TriggerDialog>().isActive = false;
		WW_ManageTriggersEvents.releaseAllActiveTriggers();
		ScreenMessages.showInstruction(this.gameObject.GetComponent<TriggerDialog>(),false);
    }
}
