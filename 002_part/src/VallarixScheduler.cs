/*
 * Runs an action after a given amount of game time, on a hidden runner kept across scenes.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class VallarixScheduler : MonoBehaviour {
	private static VallarixScheduler runner;

	public static void DoAfterGivenTime(float seconds, Action action) {
		if (!runner) {
			GameObject go = new GameObject("VallarixScheduler");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<VallarixScheduler>();
		}
		runner.StartCoroutine(runner.after(seconds, action));
	}

	public virtual IEnumerator after(float seconds, Action action) {
		yield return new WaitForSeconds(seconds);
		action();
	}
}
