/*
 * Base action run through perform(), as ItemPickup does after a pickup; this version does nothing.
 */
using System;
using UnityEngine;

[System.Serializable]
public class WW_Game_Action : MonoBehaviour {

    public virtual void perform() {}
}
