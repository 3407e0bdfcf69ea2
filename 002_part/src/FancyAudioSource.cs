/*
 * Fades audioSource to silence on request and can then destroy its own GameObject. StartFadeDown
 * sets the fade state only while the source is playing. FixedUpdate then lowers the volume each
 * step until it reaches zero, stops the source and, when asked to, destroys the object.
 */
using UnityEngine;
using System;

[Serializable]
public class FancyAudioSource : MonoBehaviour {
	public AudioSource audioSource;
	private float maxVolume;
	private Stem.FadeState myFadeState;
	private float fadeFactor = 0.5f;
	private bool destroyOnStop;

	public virtual void Start() {
		maxVolume = audioSource.volume;
	}

	public virtual void StartFadeDown(bool killWhenDone) {
		destroyOnStop = killWhenDone;
		if (destroyOnStop) {
			// The object survives scene loads, so the fade can finish after a scene change.
			DontDestroyOnLoad(gameObject);
		}
		if (audioSource.isPlaying) {
			myFadeState = Stem.FadeState.FadeDown;
			Debug.Log("yo homie");
		}
	}

	public virtual void FadeDown() {
		if (audioSource.volume > 0) {
			// At a fadeFactor of 0.5, a volume of 1 takes 2 seconds to reach zero.
			audioSource.volume = audioSource.volume - (fadeFactor * Time.deltaTime);
		}
		else {
			myFadeState = Stem.FadeState.Chill;
			audioSource.Stop();
			if (destroyOnStop) {
				Debug.Log(gameObject.transform.name + " killed by fancy audio source ");
				Destroy(gameObject);
			}
		}
	}

	public virtual void FixedUpdate() {
		Debug.Log("updating " + audioSource.volume);
		if (myFadeState == Stem.FadeState.FadeDown) {
			FadeDown();
		}
	}
}
