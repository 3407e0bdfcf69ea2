/*
 * Sets the linked dialog's ID on Awake. When that dialog finishes, it does not hand input back; it
 * waits three seconds and loads the scene named "EmptyScene".
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ch1_end_backToMenu : TriggerDialogFinished {
    public TriggerDialog triggDial;
    
    public virtual void Awake() {
        this.triggDial.dialogID = "END_DEMO_ELENA_STEAM";
    }
    
    public override void dialogFinished() {
        this.StartCoroutine(this.waitThenMainMenu());
    }
	
	public virtual IEnumerator waitThenMainMenu() {
        yield return new WaitForSeconds(3F);
		Application.LoadLevel("EmptyScene");
    }
}
