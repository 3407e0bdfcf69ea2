/*
 * Holds one music layer's audio source together with its volume limits and fade state.
 * MusicManager sets the fields and calls FadeUp or FadeDown on each fixed step while fadeState
 * asks for it.
 */
using UnityEngine;
using System;

[Serializable]
public class Stem {
	public float initVolume;
	public float maximumVolume;
	public AudioSource audioSource;
	public Stem.FadeState fadeState = Stem.FadeState.Chill;
	public float fadeFactor;

	public virtual bool isPlaying() {
		return audioSource.isPlaying;
	}

	public virtual void UpdateVolumeLevel(float newVolumeMod) {
		// An initVolume of 0.8 with a modifier of 0.5 gives 0.4, which becomes both the new
		// maximum and the fade factor.
		maximumVolume = initVolume * newVolumeMod;
		if (audioSource.isPlaying) {
			audioSource.volume = maximumVolume;
		}
		fadeFactor = maximumVolume;
	}

	public virtual void StartFadeUp() {
		if (!audioSource.isPlaying) {
			// The source starts silent so that FadeUp can ramp it up. A source that is already
			// playing keeps its volume and ramps up from there.
			audioSource.enabled = true;
			audioSource.volume = 0f;
			audioSource.Play();
		}
		fadeState = Stem.FadeState.FadeUp;
	}

	public virtual void FadeUp() {
		if (audioSource.volume < maximumVolume) {
			audioSource.volume = audioSource.volume + ((fadeFactor * Time.deltaTime) * 0.8f);
		}
		else {
			fadeState = Stem.FadeState.Chill;
		}
	}

	public virtual void FadeDown() {
		if (audioSource.volume > 0) {
			audioSource.volume = audioSource.volume - ((fadeFactor * Time.deltaTime) * 0.4f);
		}
		else {
			fadeState = Stem.FadeState.Chill;
			audioSource.enabled = true;
			audioSource.Stop();
		}
	}

	public virtual void StartInstant() {
		audioSource.volume = maximumVolume;
		audioSource.Play();
	}

	public virtual void StartFadeDown() {
		if (audioSource.isPlaying) {
			fadeState = Stem.FadeState.FadeDown;
		}
	}

	public virtual void SyncTo(Stem toSyncTo) {
		// Copying the sample position keeps this layer aligned with the reference stem.
		audioSource.timeSamples = toSyncTo.audioSource.timeSamples;
	}

	[Serializable]
	public enum FadeState {
		Chill = 0,
		FadeUp = 1,
		FadeDown = 2,
	}
}
