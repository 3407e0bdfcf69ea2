/*
 * Elena's animation sequence of the opening scene. Each elenaActionN step, called when a dialog
 * of the sequence ends, plays the clip actionClips[N] on elenaAni when there is one.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ch0_over2_elena_start : MonoBehaviour {

	public tk2dSpriteAnimator elenaAni;
	public string[] actionClips = new string[0];

	public virtual void elenaAction2(){ elenaAction(2); }
	public virtual void elenaAction5(){ elenaAction(5); }
	public virtual void elenaAction8(){ elenaAction(8); }
	public virtual void elenaAction10(){ elenaAction(10); }

	public virtual void elenaAction( int step ){
		Debug.Log( ":ELENA action " + step );
		if( elenaAni && step < actionClips.Length && actionClips[step] != "" ) elenaAni.Play( actionClips[step] );
	}
}
