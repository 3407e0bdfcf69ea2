/*
 * Base end-of-dialog handler; it calls Player.disableInputAndCollision(false), and subclasses
 * override it.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TriggerDialogFinished : MonoBehaviour {
	
	//EventArg
    public virtual void dialogFinished() {
		Player.disableInputAndCollision(false);
    }
}
