/*
 * A creature that starts idle and, once the ghost form comes within 2.5 units of it horizontally,
 * chases the ghost from then on. Each frame after that, it compares its side of the ghost with the
 * sign of the ghost sprite's x scale: on one side it plays Hide and stays put, on the other it
 * plays Chase and creeps toward the ghost.
 */
using System;
using UnityEngine;

[System.Serializable]
public class boo_script : MonoBehaviour {
	public tk2dSpriteAnimator animator;
	public bool closeEnough;
    private float closeDistance = 2.5F;
	
    public virtual void Start() {
        this.animator.Play("Idle");
        if(this.audio != null) this.audio.Play();
    }
	
	public virtual void Update() {
		//chase ghost after him
		if(!closeEnough&&Player.activeForm==Player.FORM_GHOST) {
				// Latches when the horizontal gap is under 2.5: with the ghost at x=3 and this at
				// x=1, the gap is 2, so closeEnough becomes true. It is never reset, so the chase
				// logic keeps running even after the ghost changes form.
				if(!(closeDistance<=Mathf.Abs(Player.activeFormObject.transform.position.x - gameObject.transform.position.x))) closeEnough=true;
		}
		if(closeEnough) {
   		 if(Player.activeAniSpriteAnimator.Sprite.scale.x<0) {
				if(gameObject.transform.position.x < Player.activeFormObject.transform.position.x) this.facingGhost(true, 1);
				else this.facingGhost(false, -1);
		 }
		 	else { 
				if(gameObject.transform.position.x > Player.activeFormObject.transform.position.x) this.facingGhost(true, -1);
				else this.facingGhost(false, 1);
			}
		}
	}
	
	public virtual void facingGhost(bool hide, int xScale) {
		// The x scale is forced to exactly 1 or -1, which drops any other scale magnitude.
		this.animator.Sprite.scale = new Vector3(xScale, this.animator.Sprite.scale.y, this.animator.Sprite.scale.z);
		if(hide) {
		this.animator.Play("Hide");
		} else {
			this.animator.Play("Chase");
		Vector3 newPos = gameObject.transform.position;
		// Each second it covers a tenth of the remaining gap. A gap of 5 gives 0.5 units per
		// second, and the speed falls as it closes in.
		newPos.x = gameObject.transform.position.x - Time.deltaTime * ((gameObject.transform.position.x - Player.activeFormObject.transform.position.x)/10);
		gameObject.transform.position = newPos;
		}
	}
}
