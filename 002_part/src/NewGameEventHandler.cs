/*
 * Where a new game begins: the scene to leave for, the first scene of the game, and whether the
 * chapter title (the transition scene) comes before it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NewGameEventHandler {
	public static string leaveForKreso_sceneNameInitial = "ch0_over2";
	public static string leaveForKreso_sceneName = leaveForKreso_sceneNameInitial;
	public static bool leaveForKreso_chapter1Text = true;
}
