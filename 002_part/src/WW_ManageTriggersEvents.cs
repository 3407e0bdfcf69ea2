/*
 * Keeps every trigger of the scene and, each frame, decides which of them the player's active form
 * (human body or ghost) stands in. A trigger counts when its GameObject and the trigger are active,
 * triggerReacts accepts the form and facing, and the form is inside its circle (sensitivityRadius)
 * or rectangle (sensitivityX, sensitivityY) around the trigger. Entering calls triggerEnter and
 * adds it to triggersActive, from which Player picks the trigger whose button was pressed; leaving
 * removes it and calls triggerExit. Nothing is decided while player input is disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class WW_ManageTriggersEvents : MonoBehaviour {

	public static WW_ManageTriggersEvents linkToInstance;
	public static List<TriggerBasic> triggersActive = new List<TriggerBasic>();
	List<TriggerBasic> triggers = new List<TriggerBasic>();

	public virtual void Awake () {
		linkToInstance = this;
		triggersActive = new List<TriggerBasic>();
	}

	public virtual void registerTrigger( TriggerBasic t ){
		if( !triggers.Contains(t) ) triggers.Add(t);
	}

	public virtual void unregisterActiveTrigger( TriggerBasic t ){
		triggersActive.Remove(t);
	}

	//every registered trigger whose class, or a base class of it, has the given name
	public virtual UnityScript.Lang.Array getTriggersOfType( string typeName ){
		UnityScript.Lang.Array found = new UnityScript.Lang.Array();
		foreach( TriggerBasic t in triggers ){
			if( !t ) continue;
			for( System.Type tp = t.GetType(); tp != null; tp = tp.BaseType ){
				if( tp.Name == typeName ){ found.Add(t); break; }
			}
		}
		return found;
	}

	//leaves every active trigger, hiding their prompts
	public static void releaseAllActiveTriggers(){
		foreach( TriggerBasic t in triggersActive.ToArray() ){
			triggersActive.Remove(t);
			if( t ) t.triggerExit();
		}
	}

	public virtual void Update () {
		if( !Player.activeFormObject || Player.inputDisabled ) return;
		triggers.RemoveAll( t => !t );
		foreach( TriggerBasic t in triggers.ToArray() ){
			bool inside = isInside(t);
			if( inside && !triggersActive.Contains(t) ){
				triggersActive.Add(t);
				t.triggerEnter();
			}else if( !inside && triggersActive.Contains(t) ){
				triggersActive.Remove(t);
				t.triggerExit();
			}
		}
		triggersActive.RemoveAll( t => !t );
	}

	public virtual bool isInside( TriggerBasic t ){
		if( !t || !t.gameObject.activeInHierarchy || !t.isActive || !t.triggerReacts() ) return false;
		Vector3 d = Player.activeFormObject.transform.position - t.transform.position;
		if( t.sensitivityArea == TriggerBasic.sensitivityAreaOpts.circle )
			return new Vector2(d.x, d.y).magnitude <= t.sensitivityRadius;
		return Mathf.Abs(d.x) <= t.sensitivityX && Mathf.Abs(d.y) <= t.sensitivityY;
	}
}
