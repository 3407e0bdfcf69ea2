/*
 * On-screen button: its callers make it glow (in red or not) and switch its face: inspect or use
 * for the action button, human or spectral for the change-form button. Played with keys, nothing
 * of it shows.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class VirtualButton : MonoBehaviour {
	public virtual void ShowGlow() {
	}

	public virtual void ShowGlow(bool red) {
	}

	public virtual void HideGlow() {
	}

	public virtual void HideGlow(bool red) {
	}

	public virtual void SwitchToInspectButton() {
	}

	public virtual void SwitchToUseButton() {
	}

	public virtual void SwitchToHumanButton() {
	}

	public virtual void SwitchToSpectralButton() {
	}
}
