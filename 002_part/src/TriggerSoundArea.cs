/*
 * Plays audioSourceLink while the player is inside the area and stops it on leaving.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TriggerSoundArea : TriggerBasic {

	public virtual void Start () {
		myButton = HandlePlayerInput.KEY_TRIGGER_NA;
		myButtonMsg = "";
	}

	public override bool triggerEnter(){
		if( audioSourceLink && !audioSourceLink.isPlaying ) audioSourceLink.Play();
		return base.triggerEnter();
	}

	public override bool triggerExit(){
		if( audioSourceLink ) audioSourceLink.Stop();
		return base.triggerExit();
	}
}
