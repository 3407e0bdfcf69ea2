/*
 * Runs a scripted scare and death sequence. useDoor records completion, stops the premonition and
 * piano audio and starts dialog1. showArms reveals the children of arms in growing batches, with
 * darkening and flash sounds, and then starts dialogFinished. dialogFinished turns the torches and
 * trigger lights red, starts the ramp audio and sets startRunning. That flag is what lets Update
 * slow and sink the player until die is started.
 */
using System;
using Boo.Lang;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ch1_gh3_startdig : TriggerDoorUse
{
	public GameObject arms;
	public TriggerDialog dialog1;
	public GameObject torches;
	public GameObject torchesRed;
	public GameObject normalLight;
	public GameObject redLightObj;
	public GameObject ladder;
	public TriggerLadderClimb lowerLaddTrigg;
	public AudioSource premonitionAudioSource;
	public AudioSource pianoAudioSource;
	public AudioSource handsStartLoopAudioSource;
	public AudioSource booAudioSource;
	public AudioSource mainRampAudioSource;
	public AudioSource premonitionStopAudioSource;
	public AudioSource flash1AudioSource;
	public AudioSource flash2AudioSource;
	public AudioSource flashFinalAudioSource;
	public AudioSource backupLoopAudioSource;
	public Light[] triggerLights;
	public Color redLightsColor;
	public bool startRunning;
	private float slowFactor;
	
	public ch1_gh3_startdig() //Class constructor
	{
		// Player.speed falls by this much per second, so going from 1 down to 0.25 takes 0.75 /
		// 0.035, about 21.4 seconds.
		slowFactor = 0.035f;
	}
	
	public override void useDoor()
	{
		GetComponent<SavedData>().dispatchEvent("done");
		premonitionAudioSource.Stop();
		pianoAudioSource.Stop();
		premonitionStopAudioSource.Play();
		dialog1.activateTrigger();
	}

	public virtual IEnumerator showArms()
	{
		handsStartLoopAudioSource.Play();
		// Moves the ladder to a fixed y and turns off climbing down at the lower ladder trigger.
		Vector3 ladderPos = ladder.transform.position;
		ladderPos.y = -5.478032f;
		ladder.transform.position = ladderPos;
		lowerLaddTrigg.canClimbDown = false;
		int i = 0;
		float passNum = 0;
		// The batches grow. The first arm starts pass 1 at once (i is 1, which is >= 0). Pass 2
		// comes after 19 more arms, pass 3 after 38 and pass 4 after 57. passNum is a float, so
		// the wait after pass 1 is 0.8 + 1/3, about 1.13 seconds.
		foreach (Transform thisArm in arms.transform)
		{
			i++;
			thisArm.gameObject.SetActive(true);
			if (i >= 19 * passNum)
			{
				i = 0;
				passNum += 1;
				MyCamera.darkenCamera(1, 0.2f + passNum / 3, 0.2f, 0.2f, 0);
				Debug.Log(passNum);
				yield return new WaitForSeconds(0.8f + (passNum / 3));
				// Flash sounds play only on passes 1, 3 and 4.
				if (passNum == 1)
				{
					flash1AudioSource.Play();
				}
				else if (passNum == 3)
				{
					flash2AudioSource.Play();
				}
				else if (passNum == 4)
				{
					flashFinalAudioSource.Play();
				}
			}
		}
		MyCamera.darkenCamera(1, 9999, 0.2f, 0.2f, 0);
		yield return new WaitForSeconds(1);
		StartCoroutine_Auto(dialogFinished());
	}

	public virtual IEnumerator dialogFinished()
	{
		handsStartLoopAudioSource.Stop();
		booAudioSource.Play();
		mainRampAudioSource.Play();
		// Starts the ramp 16 × 22050 samples in, which is 16 seconds if the clip is sampled at
		// 22050 Hz.
		mainRampAudioSource.timeSamples = 16 * 22050;
		MyCamera.darkenCamera(1, 0.1f, 0.2f, 0.5f, 0);
		Vector3 torchesPos = torches.transform.position;
		torchesPos.z = 5;
		torches.transform.position = torchesPos;
		torchesRed.SetActive(true);
		int i = 0;
		int len = triggerLights.Length;
		// Each trigger light is moved forward, turned red and widened before its TriggerLight
		// starts.
		while (i < len)
		{
			Vector3 lightPos = triggerLights[i].gameObject.transform.localPosition;
			lightPos.z = -5.1f;
			triggerLights[i].gameObject.transform.localPosition = lightPos;
			triggerLights[i].color = redLightsColor;
			triggerLights[i].range = 11.5f;
			triggerLights[i].gameObject.GetComponent<TriggerLight>().startLights();
			i++;
		}
		normalLight.SetActive(false);
		redLightObj.SetActive(true);
		Light redLight = redLightObj.GetComponent<Light>();
		startRunning = true;
		// Speed is reset to 1 so that Update's slowdown starts from a known value.
		Player.speed = 1f;
		yield return new WaitForSeconds(0.5f);
		Player.isScared = true;
		Player.dontShowCantRun = true;
		Player.changeAnimation("Startle", true, true);
	}

	public virtual void Update()
	{
		if (startRunning)
		{
			// Past 50 × 22050 samples the backup loop starts. This check runs before the pause
			// check, so it also happens while the game is paused.
			if (mainRampAudioSource.timeSamples > 50 * 22050 && !backupLoopAudioSource.isPlaying)
			{
				backupLoopAudioSource.Play();
			}
			if (SavedSettings.IsGamePaused)
			{
				return;
			}
			Player.speed -= slowFactor * Time.deltaTime;
			// The player sinks 0.02 units per second, scaled by frame time like the slowdown.
			float newY = Player.humanFormObject.transform.position.y - 0.02f * Time.deltaTime;
			Vector3 playerPos = Player.humanFormObject.transform.position;
			playerPos.y = newY;
			Player.humanFormObject.transform.position = playerPos;
			// Death needs both a speed at or below 0.25 and a y under -5.4. Clearing startRunning
			// first keeps die from being started more than once.
			if (Player.speed <= 0.25f)
			{
				if (Player.humanFormObject.transform.position.y < -5.4f)
				{
					startRunning = false;
					StartCoroutine_Auto(Player.die());
					backupLoopAudioSource.Stop();
				}
			}
		}
	}
}
