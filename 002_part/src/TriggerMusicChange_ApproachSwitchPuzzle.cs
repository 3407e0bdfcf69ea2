/*
 * Applies the inherited music change only while triggerLink.switchState is false; otherwise the
 * entry returns false.
 */
using UnityEngine;
using System;

[Serializable]
public class TriggerMusicChange_ApproachSwitchPuzzle : TriggerMusicChange {
	public TriggerSwitch triggerLink;

	public override bool triggerEnter() {
		if (!triggerLink.switchState) {
			bool z = base.triggerEnter();
			return z;
		}
		else {
			return false;
		}
	}
}
