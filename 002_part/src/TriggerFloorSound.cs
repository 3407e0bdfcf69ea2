/*
 * Switches footstep sounds by side. When the player leaves the zone, the human form's x is
 * compared to the trigger's, and that side's ground type becomes Player.floorSoundType. The type
 * is stored as the enum's int value: Stone 0, Indoor 1, Grass 2.
 */
using UnityEngine;
using System;



[System.Serializable]
public class TriggerFloorSound : TriggerBasic {

	[System.Serializable]
	public enum groundType{
		Stone, Indoor, Grass
	}
	
	public groundType groundLeft = groundType.Stone;
	public groundType groundRight = groundType.Indoor;
	public System.Object[] myClips;
	
	//Initialization
	public virtual void Start () {
		myButton = HandlePlayerInput.KEY_TRIGGER_NA;
		myClips = Resources.LoadAll("Sounds/Footsteps", typeof(AudioClip));
	}
	
	public override bool triggerExit() {

		if(base.triggerExit()){
			Debug.Log(":TRIGGERS Changing floor sound... ["+Player.humanFormObject.transform.position.x+"] ["+this.transform.position.x+"]");
			
			// With the trigger at x 10, a player leaving at 9.5 gets groundLeft.
			if(Player.humanFormObject.transform.position.x < this.transform.position.x){
				Player.floorSoundType = (int)groundLeft;
			}else{
				Player.floorSoundType = (int)groundRight;
			}
			
			return true;
		}
		
		return false;
	} 
	
	// When elana enters the trigger
	public override bool triggerEnter() {
		
		// Does not call the base entry, and returns true only while the entered flag was unset.
		if(!triggerEntered){
			triggerEntered = true;
			Debug.Log("(+)triggerEnter" + " ("+this.GetType()+")");
			return true;
		}
		
		return false;
	}
}
