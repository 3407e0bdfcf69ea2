/*
 * Shows a dialog box for a character, picking its text and finish callback by whether an inventory
 * item is needed and held. Start restores saved progress from the TriggerDialog_save component.
 * preActivateTrigger checks the inventory and then calls activateTrigger, which builds the box
 * from the prefab and records state. Spatially triggered dialogs open on entry with no button
 * press.
 */
using UnityEngine;

/// <summary>
/// Trigger dialog.
/// 
/// Shows a dialog box whose name and text are looked up by the dialog id.
/// </summary>

[System.Serializable]
public class TriggerDialog : TriggerBasic {
	public tk2dSpriteAnimator characterSprite;
	public string dialogID;
	public string thumbName;
	public bool 		hideSpeakerFace;
	public TriggerDialogFinished FinishDiag;
	public TriggerDialogFinished FinishDiagItemYes;
	public TriggerDialogFinished FinishDiagItemNo;
	public GameObject dialogBoxPrefab;
	public bool 		spatiallyTriggered;
	public bool 		showOnlyOnce;
	public bool 		saveShowOnlyOnce;
	public bool  		hasBeenRead = false;
	
	[HideInInspector]
	public bool			haveNeededItem = false;
	private GameObject dBoxObj;
	private DialogBox dBox;
	
	public AudioClip 	dialogSound;
	public bool			faceElena = true;
	
	[HideInInspector]
	public TriggerDialog_save saveMe;
	
	public virtual void Start () {
		myButton = HandlePlayerInput.KEY_O;
		if(!spatiallyTriggered){
			myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_DIALOG_START",myButton);	
		}else{
			myButtonMsg = "";	
		}

		//Needed to preload this value from "saveMe" to use it in the constructor of triggerdialog
		saveMe = GetComponent<TriggerDialog_save>();
		// An earlier use of the item makes later visits skip the item check and show the used-item
		// text.
		if(saveMe.getState()==TriggerDialog_save.ITEM_USED){
			Debug.LogWarning("ITEM USED, CHANGE DIALOG!");
			needItemToActivate = false;
			haveNeededItem = true;
		}else if(saveMe.getState()==TriggerDialog_save.ITEM_SHOWED_ONCE){
			//If we enter a place and this dialog has already been read, we dont activate the whole trigger
			if(showOnlyOnce){
				destroy();
			}
		}
	}

	//Entering a dialog trigger
	public override bool triggerEnter() {
		if(base.triggerEnter()){
			
			//If its spatiialy triggered, talk to player
			if(spatiallyTriggered){
				activateTrigger();	
			}
			
			return true;
		}
		return false;
	}
	
	public override void activateTrigger () {
		
		if(dialogSound)
		{
			audio.clip = dialogSound;
			audio.Play();
		}
		
		if(characterSprite && faceElena){
			Vector3 scale = characterSprite.Sprite.scale;
			// Turns the speaker toward the player: a positive x scale when the player stands to
			// its left, negative otherwise.
			if(Player.activeFormObject.transform.position.x < gameObject.transform.position.x)
				scale.x = Mathf.Abs(characterSprite.Sprite.scale.x);
			else
				scale.x = -Mathf.Abs(characterSprite.Sprite.scale.x);
			characterSprite.Sprite.scale = scale;
		}
		
		Player.disableInputAndCollision(true);
		
		Player.changeAnimation("Idle");
		dBoxObj = (GameObject)Instantiate(dialogBoxPrefab,new Vector3(1,1,1),Quaternion.identity);
		dBox = dBoxObj.GetComponent<DialogBox>();
		// Text keys are built from the id. A dialogID of X looks up DIALOG_X_NAME here and, below,
		// DIALOG_X_TEXT or DIALOG_X_USEDITEM_TEXT.
		dBox.dialogName.text			= ScreenMessages.getFormatedMessageWithColors("DIALOG_"+dialogID+"_NAME");		
		dBox.dialogName.Commit();
		
		if(hideSpeakerFace){
			dBox.dialogThumb.SetSprite("UNKNOWN");
		}else{
			dBox.dialogThumb.SetSprite(thumbName);
		}
		
		if(!haveNeededItem){
			dBox.dialogWholeText	= ScreenMessages.getFormatedMessageWithColors("DIALOG_"+dialogID+"_TEXT");
		}else{
			dBox.dialogWholeText	= ScreenMessages.getFormatedMessageWithColors("DIALOG_"+dialogID+"_USEDITEM_TEXT");
		}
		
		if(needItemToActivate){
			if(haveNeededItem){
				// Resetting hasBeenRead makes the item dialog count as unread when it is handed to
				// the box.
				hasBeenRead = false;
				dBox.onDialogFinished = FinishDiagItemYes;
				
				//This is very important because at loadtime we need to know how the state has changed
				//Else new players will see the same dialog box until they solve the puzzle
				//NOTE: MAKE SURE THIS CODE RUNS ONLY ONE TIME!!
				if(saveMe && string.IsNullOrEmpty(saveMe.getState())){
					Debug.LogWarning("ITEM USED, SWITCHING SAVEDDATE!");
					saveMe.saveState(TriggerDialog_save.ITEM_USED);	
				}
			}else{
				dBox.onDialogFinished = FinishDiagItemNo;
			}
		}else{
			dBox.onDialogFinished = FinishDiag;
		}
		
		dBox.haveNeededItem = haveNeededItem;
		// The box gets the value from before this showing, so the first showing passes false and
		// later ones pass true.
		dBox.hasBeenRead = hasBeenRead;
		hasBeenRead = true;
		
		//We want to knkow if the player has seen the dialog box so that another one is shown (a check is done SpawnTrigger)
		if(showOnlyOnce){
			if(saveShowOnlyOnce){
				saveMe.saveState(TriggerDialog_save.ITEM_SHOWED_ONCE);
			}
			destroy();
		}
		
		deactivateTrigger();
	}
	
	public override void preActivateTrigger () {
		//activates the item acording to the condition
		if(needItemToActivate){
			// An item found earlier still counts even if it is no longer in the inventory.
			if(Inventory.getInvItem(itemUsedToActivate) || haveNeededItem){
				if(itemSoundWhenYesItem){
					audio.clip = itemSoundWhenYesItem;
					audio.Play();
				}
				haveNeededItem = true;
			}else{
				if(itemSoundWhenNoItem){
					audio.clip = itemSoundWhenNoItem;
					audio.Play();
				}
				haveNeededItem = false;
			}
		}

		activateTrigger();
	}
}
