/*
 * On-screen movement joystick; dialogs disable it while they are shown and enable it again after.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class VirtualJoystick : MonoBehaviour {
	public bool isEnabled = true;

	public virtual void Enable() {
		isEnabled = true;
	}

	public virtual void Disable() {
		isEnabled = false;
	}
}
