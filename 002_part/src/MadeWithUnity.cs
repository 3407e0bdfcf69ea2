/*
 * On Awake, shows the UnityLogo object and hides the UnityNvidia object; Main is empty.
 */
using UnityEngine;
using System;

[Serializable]
public class MadeWithUnity : MonoBehaviour {
	public GameObject UnityLogo;
	public GameObject UnityNvidia;

	public virtual void Awake() {
		UnityNvidia.SetActive(false);
		UnityLogo.SetActive(true);
	}

	public virtual void Main() {
	}
}
