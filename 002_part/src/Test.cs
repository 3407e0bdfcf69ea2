/*
 * Empty behaviour: Start and Update have no body.
 */
using UnityEngine;
using System;

[Serializable]
public class Test : MonoBehaviour {
	public virtual void Start() {
	}

	public virtual void Update() {
	}
}
