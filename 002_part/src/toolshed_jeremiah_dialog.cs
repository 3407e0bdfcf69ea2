/*
 * After the dialog, uses the key pickup if it is still active, then returns control to the player.
 */
using UnityEngine;

[System.Serializable]
public class toolshed_jeremiah_dialog : TriggerDialogFinished {

	public ItemPickup keyLink;

	public override void dialogFinished() {

		if( keyLink.isActive ){
			keyLink.humanUsesItem();
		}
    	
        Player.disableInputAndCollision( false );        
	
	}
}
