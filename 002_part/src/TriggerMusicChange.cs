/*
 * Changes which music stems play each time triggerEnter succeeds, with the base TriggerBasic
 * deciding whether an entry counts. The first counted entry records every stem's playing state,
 * then applies stemsToChange and changesToMakeToStems as lists paired by index. Depending on
 * retriggerBehavior, later entries do nothing, undo the change, or restore the whole recorded
 * arrangement.
 */
using UnityEngine;
using System;

[Serializable]
public class TriggerMusicChange : TriggerBasic {
	public TriggerMusicChange.MusicTriggerType retriggerBehavior;
	private bool hasFired;
	private bool[] stemStatesBeforeEnteringTrigger;
	private MusicManager theMusicManager;
	public int[] stemsToChange;
	public bool[] changesToMakeToStems;
	private GameObject mm_go;

	public virtual void Start() {
		myButtonMsg = string.Empty;
		mm_go = GameObject.FindGameObjectWithTag("MusicManager");
		if (mm_go) {
			theMusicManager = (MusicManager)mm_go.GetComponent(typeof(MusicManager));
		}
		playInspectAnimation = false;
	}

	public override bool triggerEnter() {
		if (base.triggerEnter()) {
			if (!hasFired) {
				// Without a MusicManager nothing changes and hasFired stays false, so later
				// entries take this branch again.
				if (mm_go) {
					stemStatesBeforeEnteringTrigger = (bool[])theMusicManager.GetStemStates().ToBuiltin(typeof(bool));
					int index = 0;
					while (index < stemsToChange.Length) {
						theMusicManager.ChangeArrangement(stemsToChange[index], changesToMakeToStems[index]);
						index++;
					}
					hasFired = true;
				}
			}
			else {
				TriggerMusicChange.MusicTriggerType behavior = retriggerBehavior;
				if (behavior == TriggerMusicChange.MusicTriggerType.Reversable) {
					int index = 0;
					while (index < stemsToChange.Length) {
						// Only stems that the first entry actually changed are switched back. For
						// example, a stem that was off before, with its change set to true, is
						// faded down.
						if (stemStatesBeforeEnteringTrigger[stemsToChange[index]] != changesToMakeToStems[index]) {
							theMusicManager.ChangeArrangement(stemsToChange[index], !changesToMakeToStems[index]);
						}
						index++;
					}
					hasFired = false;
				}
				else if (behavior == TriggerMusicChange.MusicTriggerType.SpecificArrangementReversable) {
					int stemIndex = 0;
					while (stemIndex < stemStatesBeforeEnteringTrigger.Length) {
						theMusicManager.ChangeArrangement(stemIndex, stemStatesBeforeEnteringTrigger[stemIndex]);
						stemIndex++;
					}
					hasFired = false;
				}
			}
			return true;
		}
		else {
			return false;
		}
	}

	[Serializable]
	public enum MusicTriggerType {
		OneTimeUse = 0,
		Reversable = 1,
		SpecificArrangementReversable = 2,
	}
}
