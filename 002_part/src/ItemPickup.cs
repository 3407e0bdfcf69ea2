/*
 * Lets the human form pick this object up into the inventory and lets the ghost form possess it
 * and float it around. Start builds the prompt texts from message keys of the form
 * "INV_ITEM_<id>_<suffix>". A pickup may read an attached note, run an optional action, play a
 * sound, show the item-used popup, add the id to the Inventory and mark its SavedData "done". The
 * parent GameObject is the physical body: the camera follows it, its rigidbody is steered while
 * the object is possessed, and destroy deactivates it.
 */
using System;
using System.Collections;
using UnityEngine;

//item that you can pick up for your inventory
[System.Serializable]
public class ItemPickup : TriggerPossess {

	/// <summary>
	/// NA is the one value for which Start builds no human pickup prompts; the possession and ghost
	/// messages are still looked up under the "INV_ITEM_NA_" keys.
	/// </summary>
	public enum itemType {CANDLE, KEYBRASS, KEYCRESCENT, BELL, CROWBAR, BUCKET, PEN, SHOVEL, LEATHERTUBE, SHEETMUSIC, FLYINGHAWK, PENDANT, FHBONES, BLOODYSHIRT, KEYBLOODY, FLOWER1, FLOWER2, FLOWER3, FLOWERBOUQUET, KEYGARDEN , KEYFOYER, KEYTROPHY, WORTHAMNOTE, KEYINSIDECONV, LOVELETTER, WORTHAMRING, BLOODYKNIFE, KEYCONSERVATORY, SUICIDENOTE, GARTER, TELESCOPE, KNIGHTWEAPON1, KNIGHTWEAPON2, KNIGHTWEAPON3, KNIGHTWEAPON4, KNIGHTWEAPON5, KNIGHTWEAPON6, KNIGHTWEAPON7, KNIGHTWEAPON8, KNIGHTWEAPON9, NA}
	
	/// <summary>
	/// Its enum name becomes selectedItemID, so it picks both the message keys and the popup sprite
	/// "InvItem&lt;NAME&gt;_big".
	/// </summary>
	public itemType selectedInvItem = itemType.KEYBRASS;
		
	[HideInInspector]
	public GameObject linkToAnimation;
	
	//same as selectedInvItem ah well
	[HideInInspector]
	public String selectedItemID;
	
	string textDetails = "iitem details. This item will help you solve the game..";
	
	//references
	public Animation animationLink;
	
	int itmRotation;
	
	public bool rotatable;
	
	/// <summary>
	/// Optional; humanUsesItem calls perform on it only when it is assigned.
	/// </summary>
	public WW_Game_Action actionAfterPickup;
	
	//are we picking up a note while we're picking up the item as well
	public int noteIDWhenPickedUp;
	
	/// <summary>
	/// Spawned by showNoteWindow to announce the note that comes with the item.
	/// </summary>
	public GameObject linkToNewEntryPrefab;
	
	//Does Code To Be Executed Once Game Starts
    public override void Start() {
		// The parent is the object the camera follows, the body whose velocity whilePossessed
		// sets, and what destroy hides.
		cameraFollowObj = transform.parent.gameObject;
        base.Start();
		// Set after base.Start, so the prompts built below show KEY_O.
		myButton = HandlePlayerInput.KEY_O;
		selectedItemID = selectedInvItem.ToString();
		if(selectedInvItem!=itemType.NA) {
				// For KEYBRASS this looks up "INV_ITEM_KEYBRASS_NEARITEM".
				msgHuman = ScreenMessages.getFormatedMessageWithColors("INV_ITEM_"+selectedItemID+"_NEARITEM", myButton);
				msgHumanUse = ScreenMessages.getFormatedMessageWithColors("INV_ITEM_"+selectedItemID+"_PICKEDUP");
		}
		msgWhilePossesed = ScreenMessages.getFormatedMessageWithColors("INV_ITEM_"+selectedItemID+"_HOWTOUSE");
		msgGhost = ScreenMessages.getFormatedMessageWithColors("INV_ITEM_"+selectedItemID+"_NEARITEM_GHOST", myButton);
    }
	
	//the basic object can take the item so it disappears after using it
    public override void humanUsesItem() {
		// Runs alongside the rest of the pickup; any note window appears 2.5 seconds later.
		StartCoroutine(readAttachedNote());
		if(actionAfterPickup) actionAfterPickup.perform();
		audioSourceLink.Play();
		// The popup is filled with the localized item name and the large sprite of the same item
		// id.
		GameObject itemIsBeingUsedPrefabHolder = (GameObject)Instantiate(Inventory.itemUsedPrefab, new Vector3(-100, -100, -100), Quaternion.identity);
		itemUsedPrefab itemIsBeingUsedPrefab = itemIsBeingUsedPrefabHolder.GetComponent<itemUsedPrefab>();
		itemIsBeingUsedPrefab.itemName.text = ScreenMessages.getFormatedMessageWithColors("INV_ITEM_"+selectedItemID+"_NAME");
		itemIsBeingUsedPrefab.itemName.Commit();
		itemIsBeingUsedPrefab.itemSprite.SetSprite("InvItem"+selectedInvItem.ToString()+"_big");
		Inventory.addInvItem(selectedItemID);
		// Saving "done" lets ItemPickup_save hide the item again when the game is loaded.
		GetComponent<SavedData>().dispatchEvent("done");
		base.destroy();
		linkToAnimation.SetActive(false);
		if(references.Length>0) references[0].SetActive(false);
		// Hiding the parent waits for the clip length plus half a second so the pickup sound can
		// finish, and with a note at least 3 seconds, past the note window's 2.5 (hiding stops
		// readAttachedNote); with neither it happens at once.
		float hideAfter = audioSourceLink.clip!=null ? audioSourceLink.clip.length+0.5F : 0;
		if(noteIDWhenPickedUp!=0 && hideAfter<3F) hideAfter = 3F;
		if(hideAfter>0) Invoke("destroy", hideAfter); else destroy();
    }
	
	public override void destroy() {
		transform.parent.gameObject.SetActive(false);
	}
	
	public override void possessItem() {
		StartCoroutine(readAttachedNote());
		base.possessItem();
		animationLink.Play();
	}
	
	public override void whilePossessed() {
		// Each axis is read and written separately; left wins over right and up wins over down, at
		// 0.5 units per second. With no input on an axis, that axis is set to 0 so the object
		// stops.
		Vector3 velocity = transform.parent.gameObject.rigidbody.velocity;
		  if(HandlePlayerInput.FORCE_LEFT_GHOST!=0) velocity.x = -0.5F; 
		else if(HandlePlayerInput.FORCE_RIGHT_GHOST!=0) velocity.x = 0.5F;
		else { velocity.x=0; }
		transform.parent.gameObject.rigidbody.velocity = velocity;
		velocity = transform.parent.gameObject.rigidbody.velocity;
		  if(HandlePlayerInput.FORCE_UP_GHOST!=0) velocity.y = 0.5F; 
		else if(HandlePlayerInput.FORCE_DOWN_GHOST!=0) velocity.y = -0.5F;
		else { velocity.y=0; }
		transform.parent.gameObject.rigidbody.velocity = velocity;
		base.whilePossessed();
	}
	
	public virtual IEnumerator readAttachedNote() {
		// A note ID of 0 means the item carries no note.
		if(noteIDWhenPickedUp==0) yield break;
		yield return new WaitForSeconds(2.5F);
		showNoteWindow();
	}
	
	public virtual void showNoteWindow() {
		// The window is always spawned, but it is set to a note entry and the note saved only when
		// GameData.Current exists.
		GameObject thisNewEntryBox = (GameObject) Instantiate(linkToNewEntryPrefab, new Vector3(1, 1, 1), Quaternion.identity);
		if(GameData.Current) {
			thisNewEntryBox.GetComponent<NewEntryBox>().typeOfEntry = NewEntryBox.ENTRY_NOTE;
			GameData.Current.SaveNote(noteIDWhenPickedUp);
		}
	}
}
