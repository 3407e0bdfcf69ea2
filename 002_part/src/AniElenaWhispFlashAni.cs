/*
 * Plays a sprite animation once and destroys its object when the clip completes. If followObj is
 * set, it stays each frame at that object's position offset by -0.5 in z.
 */
using UnityEngine;
using System;

[Serializable]
public class AniElenaWhispFlashAni : MonoBehaviour
{
	private tk2dSpriteAnimator aniSprite;
	public Transform followObj; // for following player

	public virtual void Update() {
		// optional following player
		if(followObj)
			transform.position = followObj.position + new Vector3(0,0,-0.5f);
	}

	public virtual void Start() {
		aniSprite = GetComponent<tk2dSpriteAnimator>();
		aniSprite.AnimationCompleted = (animator, clip) => finishedAnimation();
	}

	public virtual void finishedAnimation() {
		Destroy(this.gameObject);
	}
}
