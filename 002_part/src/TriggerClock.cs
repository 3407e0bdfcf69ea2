/*
 * Runs a clock-setting puzzle. The first use shows the clock sprites and freezes the player. While
 * the clock is open, Update turns both hands with horizontal input and watches for the use button,
 * which calls activateTrigger again to close it. Closing reads the hand angles in checkTime and
 * compares the set time to hrsGoal:minsGoal with a five-minute margin. It then runs the correct
 * action after a short delay, or the incorrect one at once. Player.nextTriggTime spaces out the
 * open and close presses.
 */
using UnityEngine;
using Boo.Lang;
using System;
using System.Collections;

[System.Serializable]
public class TriggerClock : TriggerBasic {

	[HideInInspector]
	public bool clockOpen = false;
	[HideInInspector]
	public float turnSpeed = 1f;
	public GameObject[] clockParts;		//back, minute, hour, frame
	
	public int hrsGoal;
	public int minsGoal;
	private int mistakeOffsetMinutes = 5;
	
	public WW_Game_Action clockActionCorrect;
	public WW_Game_Action clockActionIncorrect;
	
	public AudioSource correctTimeAudio;
	
	// Use this for initialization
	public virtual void Start () {
		TriggerClock self = this;
		myButton = HandlePlayerInput.KEY_O;
		myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_CLOCK_USE",myButton);
		self.showClock(false);
		
		//Makes sure hours/mins are within range
		hrsGoal = hrsGoal % 12;
		minsGoal = minsGoal % 60;
	}
	
	public virtual void Update () {
		//If the clock is open, do this
		if(clockOpen){
			//Plays the sound when moving the hands of the clock.
			if(Player.key_x > 0){
				// Each frame of input turns clockParts[1] by 0.5 degrees and clockParts[2] by 6.
				// That is one minute on each dial, and checkTime reads these two back as hour and
				// minute. A negative z step turns clockwise.
				clockParts[1].transform.Rotate(0,0,-.5f);
				clockParts[2].transform.Rotate(0,0,-6f);
				playHandSound();
			} else if(Player.key_x < 0){
				clockParts[1].transform.Rotate(0,0,.5f);
				clockParts[2].transform.Rotate(0,0,6f);
				playHandSound();
			} else {
				audio.Stop();	
			}
			
			if(HandlePlayerInput.CURRENT_BUTTON_DOWN == myButton)
				activateTrigger();
		}
	}
	
	//Plays the audio for the clock hands
	public virtual void playHandSound(){
		if(!audio.isPlaying){
			audio.Play();	
		}
	}
	
	//After this thing is activated...
	public override void activateTrigger () {
		bool flag = true;
		TriggerClock self = this;
		
		//This check is needed to test against double activations
		if(Time.time < Player.nextTriggTime) return;
		
		Debug.Log(":TRIGGERS Activating clock..");
		Player.nextTriggTime = (Time.time + Player.nextTriggTimePause);
		
		//Closing the clock...
		if(clockOpen){
			deactivateTrigger();
			
			//Checks if the time the player set is correct.
			//Calls the corresponding event depending on the time.
			if(self.checkTime()==flag){
				if(clockActionCorrect) StartCoroutine(activateClock());
			}else{
				if(clockActionIncorrect) clockActionIncorrect.perform();
			}
			
			Player.disableInputAndCollision(false);
		}else{//Opening the clock...
			self.showClock(true);
			Player.disableInputAndCollision(true);
			// Clearing the pressed button keeps Update from reading this same press as a close on
			// the next frame.
			HandlePlayerInput.CURRENT_BUTTON_DOWN = string.Empty;
		}
	}
	
	private void showClock(bool flag){
		Debug.Log (":TRIGGERS Showing clock"+flag);
		
		if(flag == false){
			myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_CLOCK_USE",myButton);
		}else{
			myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_CLOCK_HOWTOUSE",myButton);
		}
		
		ScreenMessages.showInstruction(this, flag);
		clockParts[0].renderer.enabled		= flag;
		clockParts[1].renderer.enabled		= flag;
		clockParts[2].renderer.enabled		= flag;
		clockParts[3].renderer.enabled		= flag;
		clockOpen							= flag;
	}

	public override void deactivateTrigger () {
		TriggerClock self = this;
		// Skips stopping the audio when the component no longer exists.
		if(this) audio.Stop();
		self.showClock(false);
		base.deactivateTrigger();
	}

	//Checks if the time set in the clock is the natural one or not depending on the variations
	private bool checkTime(){
		
		//Gets the rotation of each hand
		float hour = (360 - clockParts[1].transform.eulerAngles.z);
		float min = (360 - clockParts[2].transform.eulerAngles.z);
		
		//Calculates the current hours / minutes based on cloc's hands rotation
		float crntHour = Mathf.Floor((hour/360) * 12);
		float crntMins = Mathf.Floor((min/360) * 60);
		
		Debug.Log (crntHour+">"+crntMins);
		
		//Adjusts countdown, minutes ranging from 0-59 
		if(crntMins == 60){
			Debug.Log("crntMins == 60, hour stays same, setting mins to 0");
			crntMins = 0;
			Debug.Log("New:"+crntHour+">"+crntMins);
		}
		
		//Uses a date strictly for the sake of comparing times
		DateTime hrsGoalTime = new DateTime(2012,5,5, hrsGoal, minsGoal, 0);
		Debug.Log("-----");
		Debug.Log(hrsGoalTime.ToString("g"));
		
		DateTime ghrsTimePlayerSet = new DateTime(2012,5,5, (int)crntHour, (int)(crntMins % 60), 0);
		DateTime earlyTime = ghrsTimePlayerSet.AddMinutes(-mistakeOffsetMinutes);
		
		Debug.Log(earlyTime.Hour+">"+ghrsTimePlayerSet.Hour);
		
		if(earlyTime.Hour > 12){
			earlyTime = new DateTime(2012,5,4, earlyTime.Hour % 12, earlyTime.Minute, 0);
		}
		
		DateTime lateTime = ghrsTimePlayerSet.AddMinutes(mistakeOffsetMinutes);
		
		if(lateTime.Hour >= 12){
			lateTime = new DateTime(2012,5,6, lateTime.Hour % 12, lateTime.Minute, 0);
		}
		
		// A goal before the window's start lies past twelve, on the next day (a window ending
		// there reaches it).
		if(hrsGoalTime < earlyTime) hrsGoalTime = hrsGoalTime.AddDays(1);
		
		Debug.Log(earlyTime.ToString("g"));
		Debug.Log(lateTime.ToString("g"));
		Debug.Log("-----");
		
		/// Check if the player time set is correct or not
		if(hrsGoalTime > earlyTime && hrsGoalTime < lateTime){
			correctTimeAudio.Play();
			return true;
		}else{
			return false;
		}
	}
	
	//Gives the clock chimes some time before starting the cutscene for the correct time
	public virtual IEnumerator activateClock () {
		yield return new WaitForSeconds(0.75f);
		clockActionCorrect.perform();
	}

	//When player clicks on the 'use' button
	public override bool triggerEnter() {
		base.triggerEnter();
		
		//Set the use button also
		HandlePlayerInput.Current.VirtualController.GetComponent<VirtualController>().InspectButton.SwitchToUseButton();
		
		return false;
	}
}
