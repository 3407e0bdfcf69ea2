/*
 * Runs a rain and lightning effect. makeRainDrops starts the particle system. makeLighting starts
 * an endless loop that keeps the light off for a random offMin to offMax seconds, then flashes it
 * for onMin to onMax seconds, and plays a delayed thunder clip on each flash.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class WW_rain : MonoBehaviour {
	public float offMin = 10;
	public float offMax = 60;
	public float onMin = 0.8f;
	public float onMax = 1.2f;
	public Light l;
	public AudioClip[] Thunder;
	public AudioSource lightingAudioSource;
	public AudioSource rainAudioSource;
	public ParticleSystem rainParticle;
	
	/// <summary>
	/// Each call starts another independent loop, so calling it twice gives overlapping flashes.
	/// </summary>
	public virtual void makeLighting() {
		StartCoroutine_Auto(light());
	}
	
	public virtual void makeRainDrops() {
		rainParticle.Play();
	}
	
	public virtual IEnumerator light() {
		while (true)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(offMin, offMax));
			l.enabled = true;
			StartCoroutine_Auto(soundfx());
			yield return new WaitForSeconds(UnityEngine.Random.Range(onMin, onMax));
			l.enabled = false;
		}
	}
	
	public virtual IEnumerator soundfx() {
		// Thunder lags the flash by 0.25 to 1.75 seconds.
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.25f, 1.75f));
		lightingAudioSource.PlayOneShot(Thunder[UnityEngine.Random.Range(0, Thunder.Length)]);
	}
	
	public virtual void Main() {
	}
}
