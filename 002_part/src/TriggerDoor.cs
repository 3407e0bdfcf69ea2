/*
 * Opens and closes a door. It swaps the sprite between an open and a closed name, toggles the
 * first reference object and the trigger's active state, and plays sounds. Start sets the initial
 * state from startAsOpen unless the state came from a save. Forced calls change state silently,
 * while the use button calls activateTrigger, which opens without forcing.
 */
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class TriggerDoor : TriggerBasic {
	
	public tk2dSprite doorSprite;
	public AudioClip doorOpenAudio;
	public AudioClip doorCloseAudio;
	public bool doorOpened;
	[HideInInspector]
	public bool doorManipilatedViaSave;
	public bool startAsOpen;
	public TriggerDoorUse actionAfterOpen;
	public string myButtonText = "TRIGGER_DOOR_ACTION_OPEN";
	
	[HideInInspector]
	public char doorSpriteID;
	
	public virtual void Start () {
		myButton = HandlePlayerInput.KEY_O;
		myButtonMsg = ScreenMessages.getFormatedMessageWithColors(myButtonText,myButton);
		
		if(!doorManipilatedViaSave && !loadedFromSavedState)
		{
			if(startAsOpen){
				openDoor(true);	
			}else{
				closeDoor(true);	
			}
		} else {
			doorManipilatedViaSave = false;
		}
	}
	
	public override void activateTrigger () {
		Debug.Log(":TRIGGERS Activating TriggerDoor .... {"+ObjParentAndName+"}");
		
		base.activateTrigger();
		openDoor();
	}
	
	public virtual void openDoor(){
		openDoor(false);	
	}	
	
	public virtual void openDoor(bool forced){
		
		//Already open
		if(doorOpened == true){
			return;
		}
		
		//so the door knows this is active if save states change later on
		doorOpened = true;

		Debug.Log(":TRIGGERS Opening door ["+forced+"]{"+ObjParentAndName+"}");

		if (loadDoorSprite()){
			doorSprite.SetSprite(doorSpriteID+"_open");
		}
		
		base.activateTrigger();
		
		//Configurations for opened door
		if(references.Length > 0){
			references[0].SetActive(false);
		}
		// Once open, the trigger is inactive, so the door can't be used again until closeDoor sets
		// isActive back.
		isActive = false;
		deactivateTrigger();
		
		//only play sound if we are actually entering a door, not just changing to open sprite from a saved game/scene reload
		if(!forced && doorOpenAudio){
			audioSourceLink.clip = doorOpenAudio;
			audioSourceLink.Play();
		}
		
		if(actionAfterOpen)
			actionAfterOpen.useDoor();
	}
	
	public virtual void closeDoor(){
		closeDoor(false);	
	}
	
	public virtual void closeDoor(bool forced){		
		
		// Closing an already closed door does nothing.
		if(!doorOpened){
			return;
		}
		
		Debug.Log(":TRIGGERS door closing..."+forced+">"+doorOpened+" {"+ObjParentAndName+"}");
		
		//Must be in this order to work.
		doorOpened = false;
		if (loadDoorSprite()){
			doorSprite.SetSprite(doorSpriteID+"_closed");
		}
		
		//Configurations for closed door
		if(references.Length > 0){
			references[0].SetActive(true);
		}
		isActive = true;
		
		//only play sound if we are actually entering a door, not just changing to open sprite from a saved game/scene reload
		if(!forced && doorCloseAudio){
			audioSourceLink.clip = doorCloseAudio;
			audioSourceLink.Play();
		}
	}

	/// <summary>
	/// Loads the door sprite.
	/// </summary>
	/// <returns>
	/// <c>true</c>, if door sprite was loaded, <c>false</c> otherwise.
	/// </returns>
	public virtual bool loadDoorSprite() {
		if(doorSprite == null) return false;

		if (doorSpriteID.ToString().Length > 0){
			string spriteName = doorSprite.GetCurrentSpriteDef().name;
			// The id is the first character of the current sprite's name. A door showing b_closed
			// gets 'b', so opening sets b_open.
			doorSpriteID = spriteName.Substring(0,1).ToCharArray()[0];
		}
		return doorSpriteID.ToString().Length > 0;
	}

	//When player clicks on the 'use' button
	public override bool triggerEnter() {
		base.triggerEnter();
		
		//Set the use button also
		HandlePlayerInput.Current.VirtualController.GetComponent<VirtualController>().InspectButton.SwitchToUseButton();

		return false;
	}
}
