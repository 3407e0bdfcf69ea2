/*
 * The component a rainy scene holds: as the scene starts it turns rain on and starts its WW_rain's
 * drops, lightning and rain sound; while rain falls the player cannot leave the body. When the
 * scene goes the flag is cleared, so dry scenes allow the form change again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WW_Manage_rain : MonoBehaviour {
	public static bool isRainOn = false;
	public WW_rain rain;

	public virtual void Start() {
		isRainOn = true;
		rain.makeRainDrops();
		rain.makeLighting();
		rain.rainAudioSource.Play();
	}

	public virtual void OnDestroy() {
		isRainOn = false;
	}
}
