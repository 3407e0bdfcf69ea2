/*
 * When performed, this gives the player back input and collision.
 */
using UnityEngine;

[System.Serializable]
public class ch4_over2_gotTelescope : WW_Game_Action {
	
	 
	public override void perform(){
		Player.disableInputAndCollision(false);  
	}

}
