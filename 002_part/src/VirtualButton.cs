/*
 * On-screen button: remembers whether it glows (and in red) and which face it shows: inspect or
 * use for the action button, human or spectral for the change-form button.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class VirtualButton : MonoBehaviour {
	public bool isGlowing;
	public bool isRedGlow;
	public string mode = "";

	public virtual void ShowGlow() {
		ShowGlow(false);
	}

	public virtual void ShowGlow(bool red) {
		isGlowing = true;
		isRedGlow = red;
	}

	public virtual void HideGlow() {
		HideGlow(false);
	}

	public virtual void HideGlow(bool red) {
		isGlowing = false;
		isRedGlow = false;
	}

	public virtual void SwitchToInspectButton() {
		mode = "Inspect";
	}

	public virtual void SwitchToUseButton() {
		mode = "Use";
	}

	public virtual void SwitchToHumanButton() {
		mode = "Human";
	}

	public virtual void SwitchToSpectralButton() {
		mode = "Spectral";
	}
}
