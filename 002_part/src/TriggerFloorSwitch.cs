/*
 * A plate on the floor, pushed while one of its references (an object moved or possessed onto it)
 * is active and inside its circle or rectangle area.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TriggerFloorSwitch : TriggerBasic {

	public virtual void Start () {
		myButton = HandlePlayerInput.KEY_TRIGGER_NA;
		myButtonMsg = "";
	}

	public virtual bool isBeingPushed(){
		foreach( GameObject obj in references ){
			if( !obj || !obj.activeInHierarchy ) continue;
			Vector3 d = obj.transform.position - transform.position;
			if( sensitivityArea == sensitivityAreaOpts.circle ){
				if( new Vector2(d.x, d.y).magnitude <= sensitivityRadius ) return true;
			}else if( Mathf.Abs(d.x) <= sensitivityX && Mathf.Abs(d.y) <= sensitivityY ) return true;
		}
		return false;
	}
}
