/*
 * Switch hooks: both parameterless forms forward with forced set to false. All four do nothing
 * here, so subclasses override the bool overloads.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TriggerSwitchUse : MonoBehaviour {
    public virtual void SwitchUp() { this.SwitchUp(false); }

    public virtual void SwitchUp(bool forced) {}

    public virtual void SwitchDown() { this.SwitchDown(false); }

    public virtual void SwitchDown(bool forced) {}
}
