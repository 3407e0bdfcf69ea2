/*
 * A crack in a wall the ghost can slip through as a whisp. Activating it as ghost turns the form
 * into FORM_WHISP, takes the ghost's capsule collider and calls turnedToWhisp (subclasses shrink
 * the collider and dim the lights there); input comes back after one second. Activating it again
 * as whisp restores the collider and calls turnedBackToGhost.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TriggerWallCrack : TriggerBasic {

	public float pointLightIntensity_inside = 0.5f;
	public float light2dRadius_inside = 0.2f;
	[HideInInspector]
	public CapsuleCollider capsCollider;
	[HideInInspector]
	public bool isInWallCrack = false;
	[HideInInspector]
	public float lightOrigPointIntensity;
	[HideInInspector]
	public float lightOrigPointRange;
	[HideInInspector]
	public float lightOrigLight2D;
	float origRadius;
	int origDirection;

	public virtual void Start () {
		myButton = HandlePlayerInput.KEY_O;
		myButtonMsg = ScreenMessages.getFormatedMessageWithColors( "TRIGGER_WALLCRACK_ENTER", myButton );
	}

	public override void activateTrigger(){
		if( !Player.ghostFormObject ) return;
		base.activateTrigger();
		if( !isInWallCrack ){
			capsCollider = Player.ghostFormObject.GetComponent<CapsuleCollider>();
			origRadius = capsCollider.radius;
			origDirection = capsCollider.direction;
			Player.activeForm = Player.FORM_WHISP;
			isInWallCrack = true;
			turnedToWhisp();
			Invoke( "whispReady", 1 );
		}else{
			capsCollider.radius = origRadius;
			capsCollider.direction = origDirection;
			isInWallCrack = false;
			Player.activeForm = Player.FORM_GHOST;
			turnedBackToGhost();
		}
	}

	public virtual void whispReady(){
		Player.inputDisabled = false;
	}

	public virtual void turnedToWhisp(){
	}

	public virtual void turnedBackToGhost(){
	}
}
