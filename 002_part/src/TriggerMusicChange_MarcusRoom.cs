/*
 * Applies the inherited music change only while keyObject is active in the hierarchy; otherwise
 * the entry returns false.
 */
using UnityEngine;
using System;

[Serializable]
public class TriggerMusicChange_MarcusRoom : TriggerMusicChange {
	public GameObject keyObject;

	public override bool triggerEnter() {
		if (keyObject.activeInHierarchy) {
			bool z = base.triggerEnter();
			return z;
		}
		else {
			return false;
		}
	}
}
