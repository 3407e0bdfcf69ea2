/*
 * Plays a sprite animation once while the camera follows it. When the clip ends, it turns the
 * player back to human unless the player is dead, unhooks its callback and destroys itself.
 */
using UnityEngine;
using System;

[Serializable]
public class AniElenaAstralBackToBodyAni : MonoBehaviour
{
	private tk2dSpriteAnimator aniSprite;

	public virtual void Start() {
		aniSprite = GetComponent<tk2dSpriteAnimator>();
		aniSprite.AnimationCompleted = (animator, clip) => finishedAnimation();

		MyCamera.objectToFollow = gameObject;
	}

	public virtual void finishedAnimation() {
		if(!Player.isDead)
			Player.fromGhostToHuman_HumanTime ();
		aniSprite.AnimationCompleted=null;
		Destroy(this.gameObject);
	}
}
