/*
 * On-screen movement joystick; dialogs disable it while they are shown and enable it again after.
 * Played with keys, nothing of it shows.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class VirtualJoystick : MonoBehaviour {
	public virtual void Enable() {
	}

	public virtual void Disable() {
	}
}
