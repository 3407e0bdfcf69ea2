/*
 * An area lit by a light: while the player is inside it is Player.crntLightActive. startLights
 * turns the trigger and the Light on this object on.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TriggerLight : TriggerBasic {

	public virtual void Start () {
		myButton = HandlePlayerInput.KEY_TRIGGER_NA;
		myButtonMsg = "";
	}

	public override bool triggerEnter(){
		Player.crntLightActive = this;
		return base.triggerEnter();
	}

	public override bool triggerExit(){
		if( Player.crntLightActive == this ) Player.crntLightActive = null;
		return base.triggerExit();
	}

	public virtual void startLights(){
		isActive = true;
		Light l = GetComponent<Light>();
		if( l ) l.enabled = true;
	}
}
