/*
 * On Start, immediately activates the linked dialog trigger.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ch1_end : MonoBehaviour {
    public TriggerDialog dialog;
    
    public virtual void Start() {
        this.dialog.activateTrigger();
    }
}
