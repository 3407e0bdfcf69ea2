/*
 * Door-use hook whose base useDoor does nothing; subclasses can override it.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TriggerDoorUse : MonoBehaviour {
	
	//EventArg
    public virtual void useDoor() {
    }
}
