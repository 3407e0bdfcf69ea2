/*
 * Empty behaviour: Main has no body and there are no Unity callbacks.
 */
using UnityEngine;
using System;

[Serializable]
public class BackgroundTiles : MonoBehaviour {
	public virtual void Main() {
	}
}
