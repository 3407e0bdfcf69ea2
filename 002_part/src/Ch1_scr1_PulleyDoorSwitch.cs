/*
 * Runs the pulley door sequence when the switch goes up. It saves completion, turns off player
 * input and collision, and hides the switch's prompt. It then plays sounds, mechanism animations,
 * camera shake, particles and a music change, shows a success message and hands control back. The
 * coroutine waits 0.6 + 0.5 + 4 + 3.5 = 8.6 seconds in all, and input stays off throughout.
 */
using Boo.Lang;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Ch1_scr1_PulleyDoorSwitch : TriggerSwitchUse
{
	public TriggerSwitch triggLink;
	public AudioSource soundSwitchOn;
	public AudioSource soundPulleyDoor;
	public tk2dSpriteAnimator leftMechanismAni;
	public tk2dSpriteAnimator rightMechanismAni;
	public TriggerMessage successMsgTrigger;
	public ParticleSystem earthquakeFX;
	
	public Ch1_scr1_PulleyDoorSwitch() //Class constructor
	{
	}
	
	/// <summary>
	/// An empty Start: this switch has nothing to set up when the scene starts.
	/// </summary>
	public virtual void Start()
	{
	}

	public override void SwitchUp(bool forced)
	{
		GetComponent<SavedData>().dispatchEvent("done");
		Player.disableInputAndCollision(true);
		triggLink.isActive = false;
		StartCoroutine_Auto(waitThenLeave());
	}

	public virtual IEnumerator waitThenLeave()
	{
		// The instruction is hidden, the button text is cleared and the button set to NA, and then
		// it is hidden again with those values.
		ScreenMessages.showInstruction(triggLink, false);
		triggLink.myButtonMsg = string.Empty;
		triggLink.myButton = TriggerMessage.buttonActivatesTrigger.NA.ToString();
		ScreenMessages.showInstruction(triggLink, false);
		yield return new WaitForSeconds(0.6f);
		soundSwitchOn.audio.Play();
		soundPulleyDoor.Play();
		leftMechanismAni.Play();
		// The completion handler only clears itself, so it does its work once.
		leftMechanismAni.AnimationCompleted = (animator, clip) =>
		{
			showSuccessMessage();
		};
		rightMechanismAni.Play();
		MyCamera.shakeCamera(0.025f, 3.5f, 3);
		MyCamera.darkenCamera(0.6f, 0.05f, 0.7f, 0.4f, 5.5f);
		yield return new WaitForSeconds(0.5f);
		earthquakeFX.Play(true);
		var musicRef = GameObject.FindGameObjectWithTag("MusicManager");
		// The music only changes if an object tagged MusicManager exists.
		if (musicRef)
		{
			var musicManager = musicRef.GetComponent<MusicManager> ();
			musicManager.ChangeArrangement(1, true);
		}
		yield return new WaitForSeconds(4f);
		successMsgTrigger.activateTrigger();
		yield return new WaitForSeconds(3.5f);
		// Releases and locks the switch before input is given back.
		triggLink.leavePossessedItem(false);
		triggLink.possessable = false;
		triggLink.isActive = false;
		Player.disableInputAndCollision(false);
	}

	public virtual void showSuccessMessage()
	{
		leftMechanismAni.AnimationCompleted = null;
	}
}
