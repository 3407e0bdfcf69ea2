/*
 * A note to read once: activating it saves noteID with GameData, announces the new note entry
 * with a NewEntryBox and then disables the trigger.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TriggerNote : TriggerBasic {

	public int noteID;
	public GameObject linkToNewEntryPrefab;

	public virtual void Start () {
		myButton = HandlePlayerInput.KEY_O;
		myButtonMsg = ScreenMessages.getFormatedMessageWithColors( "TRIGGER_NOTE_READ", myButton );
	}

	public override void activateTrigger(){
		base.activateTrigger();
		if( linkToNewEntryPrefab ){
			GameObject box = (GameObject) Instantiate( linkToNewEntryPrefab, new Vector3(1, 1, 1), Quaternion.identity );
			box.GetComponent<NewEntryBox>().typeOfEntry = NewEntryBox.ENTRY_NOTE;
		}
		GameData.Current.SaveNote( noteID );
		destroy();
	}
}
