/*
 * Plays music as parallel stems whose audio sources are kept in step, and fades each one in or out
 * on request. Awake marks the manager to survive scene loads and checks for a tagged one. For the
 * same area, the new manager hands its respawnArrangement to the old one and destroys itself;
 * otherwise it tells the old one to fade out and die. FixedUpdate advances the fades that
 * ChangeArrangement starts. PlayerDied fades everything out fast, and PlayerRespawned restarts the
 * stems marked in respawnArrangement.
 */
using UnityEngine;
using System;

[Serializable]
public class MusicManager : MonoBehaviour {
	public AudioSource[] stemAudioSources;
	public GameArea myGameArea;
	public Stem[] stems;
	public bool[] respawnArrangement;
	private bool destroyOnMute;

	public virtual void Awake() {
		DontDestroyOnLoad(gameObject);
		GameObject go = GameObject.FindWithTag("MusicManager");
		if (go != null) {
			if (((MusicManager)go.GetComponent(typeof(MusicManager))).myGameArea == myGameArea) {
				((MusicManager)go.GetComponent(typeof(MusicManager))).respawnArrangement = respawnArrangement;
				Destroy(gameObject);
			}
			else {
				((MusicManager)go.GetComponent(typeof(MusicManager))).FadeOutAndDie();
			}
		}
		tag = "MusicManager";
		int index = 0;
		// Stems and stemAudioSources are paired by index, so stems needs at least as many entries
		// as stemAudioSources.
		while (index < stemAudioSources.Length) {
			stems[index].audioSource = stemAudioSources[index];
			stems[index].initVolume = stemAudioSources[index].volume;
			index++;
		}
	}

	public virtual void Start() {
		int index = 0;
		while (index < stemAudioSources.Length) {
			stems[index].maximumVolume = stemAudioSources[index].volume;
			// Setting fadeFactor equal to the maximum volume makes fade times independent of
			// volume: a fade up takes 1.25 seconds and a fade down 2.5 seconds.
			stems[index].fadeFactor = stems[index].maximumVolume;
			index++;
		}
		if (!stems[0].audioSource.isPlaying) {
			ChangeArrangement(0, true);
		}
		int stemIndex = 0;
		while (stemIndex < stems.Length) {
			if (stems[stemIndex].audioSource.isPlaying) {
				SyncStem(stemIndex);
			}
			stemIndex++;
		}
	}

	public virtual void FadeOutAndDie() {
		tag = "Untagged";
		name = "OldMusicManager";
		EverythingFadeOut();
		destroyOnMute = true;
	}

	public virtual void SetNewMusicVolume(float newVolume) {
		int index = 0;
		while (index < stemAudioSources.Length) {
			stems[index].UpdateVolumeLevel(newVolume);
			index++;
		}
	}

	public virtual void FixedUpdate() {
		int index = 0;
		while (index < stems.Length) {
			if (stems[index].fadeState == Stem.FadeState.FadeUp) {
				stems[index].FadeUp();
			}
			else if (stems[index].fadeState == Stem.FadeState.FadeDown) {
				stems[index].FadeDown();
			}
			index++;
		}
		if (destroyOnMute) {
			int stemIndex = 0;
			while (stemIndex < stems.Length) {
				// A dying manager waits until every stem has gone silent before it destroys
				// itself.
				if (stems[stemIndex].isPlaying()) {
					return;
				}
				stemIndex++;
			}
			Destroy(gameObject);
		}
	}

	public virtual void SyncStem(int stemIndex) {
		int syncToIndex = 0;
		while (syncToIndex < stems.Length) {
			// Picks the first stem other than stemIndex as the timing reference. Stem 0 syncs to
			// stem 1, every other stem syncs to stem 0, and a lone stem syncs to itself.
			if ((stems[syncToIndex] != null) && (syncToIndex != stemIndex)) {
				break;
			}
			syncToIndex++;
		}
		if (syncToIndex >= stems.Length) {
			syncToIndex = stemIndex;
		}
		stems[stemIndex].SyncTo(stems[syncToIndex]);
	}

	public virtual void ChangeArrangement(int stemIndex, bool stopOrStart) {
		// A stem that is still fading down counts as playing. Asking to start it therefore does
		// nothing, and the fade continues.
		if (stems[stemIndex].audioSource.isPlaying != stopOrStart) {
			if (stopOrStart) {
				stems[stemIndex].StartFadeUp();
				SyncStem(stemIndex);
			}
			else {
				stems[stemIndex].StartFadeDown();
			}
		}
	}

	public virtual UnityScript.Lang.Array GetStemStates() {
		UnityScript.Lang.Array arr = new UnityScript.Lang.Array();
		int index = 0;
		while (index < stems.Length) {
			arr[index] = stems[index].isPlaying();
			index++;
		}
		return arr;
	}

	public virtual void PlayerDied() {
		EverythingFadeOut();
	}

	private void EverythingFadeOut() {
		int index = 0;
		while (index < stems.Length) {
			if (stems[index].isPlaying()) {
				// Multiplying by 27.5 shortens the 2.5 second fade down to about 0.09 seconds;
				// PlayerRespawned resets the factor.
				stems[index].fadeFactor = stems[index].fadeFactor * 27.5f;
				stems[index].StartFadeDown();
			}
			index++;
		}
	}

	public virtual void PlayerRespawned() {
		int index = 0;
		while (index < stems.Length) {
			stems[index].fadeFactor = stems[index].maximumVolume;
			// Stems past the end of respawnArrangement are left as they are.
			if (index < respawnArrangement.Length) {
				if (respawnArrangement[index]) {
					stems[index].StartInstant();
					Debug.Log("Attempting to play " + index);
					SyncStem(index);
				}
				else {
					stems[index].audioSource.Stop();
				}
			}
			index++;
		}
	}

	public virtual void Main() {
	}
}
