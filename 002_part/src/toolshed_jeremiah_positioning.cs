/*
 * On Awake, unless saved key 278 equals ITEM_USED, moves the root object to y -3.5. Performing the
 * action sets the ghost's y to a fixed value.
 */
using UnityEngine;

[System.Serializable]
public class toolshed_jeremiah_positioning : WW_Game_Action {
	public GameObject ghost;

	public virtual void Awake(){
 		
		if( SavedData.getSavedValue( 278 )[0] != TriggerDialog_save.ITEM_USED ){
			float _trueYPos =  -3.5f;
			Vector3 wp = transform.root.gameObject.transform.position;
			wp.y = _trueYPos;
			transform.root.gameObject.transform.position = wp;
		}
	}

	public override void perform(){
		float _ghostPos = 0.35813361f;
		Vector3 wp = ghost.transform.position;
		wp.y = _ghostPos;
		ghost.transform.position = wp;
	}
}
