/*
 * Moves between scenes through the small "TransitionScene". transitiningTo remembers the scene to
 * go to and whether the game is saving or loading, then loads the transition scene; the instance
 * placed there waits waitTime seconds and loads the remembered scene. When nothing was asked for
 * (a new game that loads the transition scene directly) it goes to the game's first scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WW_TransitionScene : MonoBehaviour {
	public static string SAVING = "SAVING";
	public static string LOADING = "LOADING";
	public static string sceneToLoad = "";

	public float waitTime = 0.5f;

	public static void transitiningTo(string scene, string how) {
		Debug.Log(":GAME Transition (" + how + ") to " + scene);
		sceneToLoad = scene;
		Application.LoadLevel("TransitionScene");
	}

	public virtual IEnumerator Start() {
		yield return new WaitForSeconds(waitTime);
		string scene = sceneToLoad;
		if (scene == "") scene = NewGameEventHandler.leaveForKreso_sceneName;
		sceneToLoad = "";
		Application.LoadLevel(scene);
	}
}
