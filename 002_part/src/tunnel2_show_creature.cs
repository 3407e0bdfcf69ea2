/*
 * Acts as a one-shot trigger. Entering deactivates it, moves the creature sprite to a fixed local
 * x, then runs the base enter handling.
 */
using UnityEngine;
 
[System.Serializable]
public class tunnel2_show_creature : TriggerBasic {

	public GameObject creatureSprite;
	public CreatureX creatureComponent;	 
	
	public virtual void Start () {
	   // Clears the prompt text this trigger carries.
	   myButtonMsg = string.Empty;
	}

	public override bool triggerEnter( ){
		this.isActive = false;
		showCreature();
		return base.triggerEnter();
	}//-------------------

	public virtual void showCreature(){
		Debug.Log("Show creature");
		float _newCoords = 2.4823690f;
		Vector3 wp = creatureSprite.transform.localPosition;
		wp.x = _newCoords;
		creatureSprite.transform.localPosition = wp;
	}
}
