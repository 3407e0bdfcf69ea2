/*
 * Toggles a closet sprite between frame 0 (closed) and frame 1 (open) on each press of the use
 * button. A press only counts when isOpenedByScript equals ghostIsHere: a scripted closet toggles
 * only while the ghost is here, and an ordinary one only while the ghost is away.
 */
using UnityEngine;
using Holoville.HOTween;
using System;
using Boo.Lang;

[System.Serializable]
public class TriggerCloset : TriggerBasic {
	
	public bool isOpen = false;
	public bool isOpenedByScript = false;
	
	[HideInInspector]
	public bool ghostIsHere = false;
	
	public GameObject closetSpriteObj;
	private tk2dAnimatedSprite closetAni;
	
	// Use this for initialization
	public virtual void Start () {
		myButton = HandlePlayerInput.KEY_O;
		closetAni = closetSpriteObj.GetComponent<tk2dAnimatedSprite>();
		
		//Set the suported button
		if(isOpen){
			myButtonMsg = "Press "+myButton+" to close/open closet";
			gotoFrame(1);
		}else{
			myButtonMsg = "Press "+myButton+" to open/close close";
			gotoFrame(0);
		}
	}
	
	public override void activateTrigger () {
		
		///If the button action is allowed, go on...
		if(
			(isOpenedByScript && ghostIsHere) 
			|| 
			(!isOpenedByScript && !ghostIsHere)
		){
			if(isOpen){
				isOpen = false;
				gotoFrame(0);
			}else{
				isOpen = true;
				gotoFrame(1);
			}
		}
	}
	
	public virtual void gotoFrame(int frm){
		closetAni.SetFrame(frm);
	}
}
