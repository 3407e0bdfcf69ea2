/*
 * Plays a MovieTexture cutscene on a plane and then moves on. Start fades out the game music
 * through MusicManager.PlayerDied, puts the movie on the plane's material and plays it with its
 * sound. Update ends the cutscene, once, when the movie stops or any key is pressed.
 * loadNextScene then stops playback and calls nextSceneLoad to choose what comes next.
 */
using UnityEngine;
using System;

[Serializable]
public class play_video : MonoBehaviour {
	public string nextScene;
	public string movieFileName;
	public WW_Game_Action actionAfterPlay;
	public MovieTexture movie;
	public GameObject plane;
	private bool movieEnded = false;

	public virtual void Start() {
		Debug.Log("starting vid from movie texture..." + movieFileName);
		stopGameMusic();
		plane.renderer.material.mainTexture = movie;
		movie.Play();
		// Adds an AudioSource when none exists, so that the audio property used below and in
		// loadNextScene has one.
		if (!GetComponent<AudioSource>()) {
			gameObject.AddComponent<AudioSource>();
		}
		// With the Sfx setting at 0 or below, the movie plays silently.
		if (PlayerPrefs.GetFloat("Sfx", 1) <= 0) {
			return;
		}
		else {
			audio.clip = movie.audioClip;
			audio.Play();
		}
	}

	public virtual void Update() {
		if ((movie.isPlaying == false) && (movieEnded == false)) {
			movieEnded = true;
			Debug.Log("MOVIE ENDED!");
			loadNextScene();
		}
		else {
			if (Input.anyKeyDown && (movieEnded == false)) {
				Debug.Log("MOVIE ENDED2!");
				movieEnded = true;
				loadNextScene();
			}
		}
	}

	public virtual void loadNextScene() {
		movie.Stop();
		audio.Stop();
		nextSceneLoad();
	}

	public virtual void stopGameMusic() {
		GameObject gm = GameObject.FindWithTag("MusicManager");
		if (gm != null) {
			((MusicManager)gm.GetComponent(typeof(MusicManager))).PlayerDied();
		}
	}

	public virtual void nextSceneLoad() {
		// When actionAfterPlay is set, its perform runs in place of any scene load here.
		if (actionAfterPlay) {
			Debug.Log("Loading next scene..performing action instead changing scenes. Action will change scene.");
			actionAfterPlay.perform();
		}
		else {
			Debug.Log("Loading next scene.." + nextScene);
			if ((NewGameEventHandler.leaveForKreso_sceneName == NewGameEventHandler.leaveForKreso_sceneNameInitial) && NewGameEventHandler.leaveForKreso_chapter1Text) {
				Application.LoadLevel("TransitionScene");
			}
			else {
				Application.LoadLevel(nextScene);
				GC.Collect();
			}
		}
	}
}
