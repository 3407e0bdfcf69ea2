/*
 * Changes the ghost's lights and collider as the player moves through a labyrinth wall crack. On
 * entry, the capsule collider shrinks, input is disabled and each child of the ghost object is
 * handled. A child with a point Light is dimmed at once, its range tweened down and the light
 * moved to the ghost's centre; any other child has its Light2D radius tweened down. The original
 * values are stored in fields so turnedBackToGhost can tween them back over one second each.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

[System.Serializable]
public class ch1_gh2_labyrinth_wallcrack : TriggerWallCrack {

	public Vector3 previousPos;
	
    public override void turnedToWhisp() {
        Debug.Log("WALLCRACK turnedToWhisp");
        // A CapsuleCollider direction of 2 lines the capsule up with the Z axis.
        this.capsCollider.radius = 0.06F;
        this.capsCollider.direction = 2;
		this.isInWallCrack = true;
		Player.animationHeldOffEnough();
		Player.inputDisabled = true;
		
		foreach(Transform child in Player.ghostFormObject.transform) {
		Debug.Log("NI>>>"+child.gameObject.name);
		
		var pointLightComp =  child.gameObject.GetComponent<Light>();
		
		if(pointLightComp != null) {
        this.lightOrigPointIntensity = pointLightComp.intensity;
		this.lightOrigPointRange = pointLightComp.range;
		//tween lights
        pointLightComp.intensity = this.pointLightIntensity_inside;
        HOTween.To(pointLightComp, 1F, "range", 0.39F);
		// The old local position is stored before the light is moved to local (0, 0, 0.18), so
		// turnedBackToGhost can put it back.
		this.previousPos = child.gameObject.transform.localPosition;
		Vector3 newPos = child.gameObject.transform.localPosition;
		newPos.z = 0.18F;
		newPos.x = 0;
		newPos.y = 0;
		child.gameObject.transform.localPosition = newPos;
		} else {
		// Children without a point Light are assumed to carry a Light2D.
		var light2DComp =  child.gameObject.GetComponent<Light2D>();
		this.lightOrigLight2D = light2DComp.LightRadius;
		HOTween.To(light2DComp, 1F, "LightRadius", light2dRadius_inside);
		}
		
		}
    }

    public override void turnedBackToGhost() {
        Debug.Log("WALLCRACK turnedBackToGhost");
		// The active form is set back to ghost before the lights are restored.
		Player.activeForm = Player.FORM_GHOST;
		
		foreach(Transform child in Player.ghostFormObject.transform) {
		var pointLightComp =  child.gameObject.GetComponent<Light>();
		if(pointLightComp != null) {
        HOTween.To(pointLightComp, 1F, "intensity", this.lightOrigPointIntensity);
        HOTween.To(pointLightComp, 1F, "range", this.lightOrigPointRange);
        child.gameObject.transform.localPosition = previousPos;
		} else {
		var light2DComp =  child.gameObject.GetComponent<Light2D>();
		HOTween.To(light2DComp, 1F, "LightRadius", lightOrigLight2D);
		}
		}
		Player.animationHeldOffEnough();
    }
}
