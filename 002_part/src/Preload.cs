/*
 * Can apply the saved fullscreen setting on Awake. Start then waits waitTime seconds and loads the
 * scene named by loadScene.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class Preload : MonoBehaviour {
	public bool setFullScreen = false;
	public float waitTime;
	public string loadScene;

	public virtual void Awake() {
		if (setFullScreen) {
			// Fullscreen turns on only when the stored value is exactly 1, or when no value is
			// stored.
			Screen.fullScreen = (((PlayerPrefs.GetFloat("Fullscreen", 1f)) == 1) ? 1 : 0) != 0;
		}
	}

	public virtual void Start() {
		StartCoroutine_Auto(waitThenLoad());
	}

	public virtual IEnumerator waitThenLoad() {
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel(loadScene);
	}

	public virtual void Main() {
	}
}
