/*
 * Whether rain falls in the current scene; while it does the player cannot leave the body.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WW_Manage_rain : MonoBehaviour {
	public static bool isRainOn = false;
}
