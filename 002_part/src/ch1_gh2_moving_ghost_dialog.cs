/*
 * A dialog on a ghost that walks along an animation. Activating the dialog sets the walk
 * animation's speed to 0 before the base dialog starts. moveGhost(true) sets the speed back to 1
 * and flips the character sprite to match the current half of the loop.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ch1_gh2_moving_ghost_dialog : TriggerDialog {
    public Animation movingAnimation;
    
    public override void activateTrigger() {
        this.moveGhost(false);
        base.activateTrigger();
    }
    
    public virtual void moveGhost(bool flag) {
        if(flag) this.movingAnimation["ghost_walkingaround_ani"].speed = 1F; else this.movingAnimation["ghost_walkingaround_ani"].speed = 0F;
        if(flag) {
		// Normalized loop phase: time 7 with length 4 gives 1.75 % 1 = 0.75, which falls in the
		// second half and makes the x scale positive. The first half makes it negative.
		if(this.movingAnimation["ghost_walkingaround_ani"].time/this.movingAnimation["ghost_walkingaround_ani"].length%1< 0.5F) {
			this.characterSprite.Sprite.scale = new Vector3(-Mathf.Abs(this.characterSprite.Sprite.scale.x), this.characterSprite.Sprite.scale.y, this.characterSprite.Sprite.scale.z);
		} else { 
			this.characterSprite.Sprite.scale = new Vector3(Mathf.Abs(this.characterSprite.Sprite.scale.x), this.characterSprite.Sprite.scale.y, this.characterSprite.Sprite.scale.z);
		}
	}
    }
}
