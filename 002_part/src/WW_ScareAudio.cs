/*
 * Plays a random clip from dropClipsHere after each random wait of waitTimeMin to waitTimeMax
 * seconds. The volume and stereo pan of each play are drawn from their min and max ranges.
 */
using UnityEngine;
using System;

[Serializable]
public class WW_ScareAudio : MonoBehaviour {
	public string dropClips = "--- Right bellow here ---";
	public AudioClip[] dropClipsHere;
	public string timeDescription = "--- In seconds: ---";
	public float waitTimeMin;
	public float waitTimeMax = 1f;
	public string panDescription = "--- From -1.0 to 1.0 ---";
	public float panRangeMin;
	public float panRangeMax;
	public string volumeDescription = "--- From 0.0 - 1.0 ---";
	public float volumeMin = 0.5f;
	public float volumeMax = 1f;
	public string additionalOptions = "--- ---";
	public string dontInterruptDesc = "--- New sound only if not already playing: ---";
	public bool dontInterruptSound = false;
	private float timer;

	public virtual void Awake() {
		// The first sound also waits a random interval instead of playing at load.
		timer = UnityEngine.Random.Range(waitTimeMin, waitTimeMax);
	}

	public virtual void Update() {
		timer -= Time.deltaTime;
		if (timer <= 0) {
			// A playing sound blocks the new one without resetting the timer. The check therefore
			// repeats each frame, and the new sound starts as soon as the old one ends.
			if (dontInterruptSound && audio.isPlaying) {
				return;
			}
			audio.volume = UnityEngine.Random.Range(volumeMin, volumeMax);
			audio.pan = UnityEngine.Random.Range(panRangeMin, panRangeMax);
			audio.clip = dropClipsHere[UnityEngine.Random.Range(0, dropClipsHere.Length)];
			audio.Play();
			timer = UnityEngine.Random.Range(waitTimeMin, waitTimeMax);
		}
	}
}
