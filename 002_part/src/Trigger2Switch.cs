/*
 * Runs a timed two-lever puzzle. Pulling a lever starts a countdown coroutine on it. If its
 * partner is still counting when it is pulled, both countdowns stop, both levers are destroyed,
 * and the success message, camera shake, darkening and saved "done" event follow. If a countdown
 * runs out, that lever resets and the primary's fail message fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 
[System.Serializable]
public class Trigger2Switch : TriggerBasic {

	public bool thisIsPrimary = false;
	public Trigger2Switch linkToSecondary;

	public bool thisIsSecondary = false;
	public Trigger2Switch linkToPrimary;

	public AudioSource sndPullLever;
	public AudioSource sndSecondTimer;
	public AudioSource sndFail;
	public AudioSource sndVictory;
	public TriggerMessage msgSuccess;
	public TriggerMessage msgFail; 
	
	private tk2dSprite spriteReference;
	/// <summary>
	/// Seconds left in this lever's window. Above zero, the partner can complete the puzzle.
	/// </summary>
	private int pulledTimeLeft = 0;
    [HideInInspector]
    public bool stopCourutine = false;

	//************************************************
	public virtual void Start () {
		myButton = HandlePlayerInput.KEY_O;
		myButtonMsg = ScreenMessages.getFormatedMessageWithColors( "TRIGGER_2SWITCH_MECHANISM", myButton );
		spriteReference = this.GetComponent<tk2dSprite>();
	}
 
	//************************************************
	//OVERIDE	
	public override void activateTrigger(){
		// A lever that is still counting ignores further pulls.
		if( pulledTimeLeft <= 0 ){
			sndPullLever.Play();
			spriteReference.SetSprite("A_switch_on");

			if( (thisIsPrimary && linkToSecondary.pulledTimeLeft > 0)  ||
				(thisIsSecondary && linkToPrimary.pulledTimeLeft > 0)  ){		 
				 
				sndVictory.Play();
			 
				linkToSecondary.stopCourutine = true;
				linkToPrimary.stopCourutine = true;
				
				linkToPrimary.destroy();
				linkToSecondary.destroy();
 
                   linkToPrimary.msgSuccess.activateTrigger(); 					
				MyCamera.shakeCamera(0.025f,3.5f,3);//amount,timerCounter,times
				MyCamera.darkenCamera( 0.6f, 0.05f,0.7f,0.4f,  5.5f);
                this.GetComponent<SavedData>().dispatchEvent("done");
			}else{
				pulledTimeLeft = 3;
                // Reset so a stop flag left from an earlier success does not end the new
                // countdown.
                stopCourutine = false;
				StartCoroutine("countTime");
			}
		}
	}

	//************************************************
	public virtual IEnumerator countTime(){
		while(true){
			print("TIME LEFT:"+pulledTimeLeft);
			yield return new WaitForSeconds(1);	
			if(stopCourutine){ break;}
			// Starting at 3, ticks play at 2 and 1. At 0 the lever fails, three seconds after the
			// pull.
			pulledTimeLeft--;

			if( pulledTimeLeft > 0){
				sndSecondTimer.Play();
			}else{
				sndFail.Play();
				spriteReference.SetSprite("A_switch_off");
				linkToPrimary.msgFail.activateTrigger(); 
				break;
			}
		}
	}
	//-------------------------------------

}
