/*
 * The game camera. LateUpdate follows objectToFollow in x and y and adds a random offset while a
 * shake runs. darkenCamera fades the readable darkness up to an amount, holds it and fades it back,
 * all on game time. Awake fills the statics; the scene gives the image effects that Player
 * switches when changing forms.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MyCamera : MonoBehaviour {
	public static GameObject objectToFollow;
	public static Camera mainCam;
	public static MyCamera Current;

	public RadialBlur blurComponent;
	public DoubleVision doubleVisComponent;
	public Bloom bloomComponent;
	public GameObject savingText;

	/// <summary>
	/// 0 is a clear view, 1 fully dark.
	/// </summary>
	public float darkness;
	private float darkAmount, darkStart, darkFadeIn, darkHold, darkFadeOut = -1;

	private float shakeAmount, shakeEnd;
	private Vector3 shakeOffset;

	public virtual void Awake() {
		Current = this;
		mainCam = GetComponent<Camera>();
		if (!savingText) {
			savingText = new GameObject("SavingText");
			savingText.transform.parent = transform;
			savingText.SetActive(false);
		}
	}

	public virtual void LateUpdate() {
		Vector3 pos = transform.position - shakeOffset;
		if (objectToFollow) {
			pos.x = objectToFollow.transform.position.x;
			pos.y = objectToFollow.transform.position.y;
		}
		shakeOffset = Vector3.zero;
		if (Time.time < shakeEnd) shakeOffset = new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
		transform.position = pos + shakeOffset;

		float t = Time.time - darkStart;
		if (darkFadeOut < 0 || t < 0) return;
		if (t < darkFadeIn) darkness = darkAmount * t / darkFadeIn;
		else if ((t -= darkFadeIn) < darkHold) darkness = darkAmount;
		else if ((t -= darkHold) < darkFadeOut) darkness = darkAmount * (1 - t / darkFadeOut);
		else {
			darkness = 0;
			darkFadeOut = -1;
		}
	}

	/// <summary>
	/// Shakes by up to amount units for timerCounter seconds; times is kept from the callers' calls.
	/// </summary>
	public static void shakeCamera(float amount, float timerCounter, int times) {
		if (!Current) return;
		Current.shakeAmount = amount;
		Current.shakeEnd = Time.time + timerCounter;
	}

	public static void shakeCameraStop() {
		if (Current) Current.shakeEnd = 0;
	}

	/// <summary>
	/// After delay seconds, darkens to amount over fadeIn, holds for hold and clears over fadeOut.
	/// </summary>
	public static void darkenCamera(float amount, float hold, float fadeIn, float fadeOut, float delay) {
		if (!Current) return;
		Current.darkAmount = amount;
		Current.darkHold = hold;
		Current.darkFadeIn = fadeIn;
		Current.darkFadeOut = fadeOut;
		Current.darkStart = Time.time + delay;
	}
}
