/*
 * Sends the player to another scene when its use button is pressed. activateTrigger runs an
 * optional action, saves object state and the destination door id, freezes the player, starts a
 * camera fade and arms a countdown. Update ticks that countdown each frame and calls loadNextScene
 * once it runs out, so the scene switch trails the fade by pauseBeforeTransition seconds. Triggers
 * flagged canOnlySpawn are switched off at Start.
 */
using UnityEngine;
using Holoville.HOTween;

[System.Serializable]
public class TriggerChangeScene : TriggerBasic {
	
	[System.Serializable]
	public enum doorIds{
		zero,one,two,three,four,five,six,seven,eight,nine	
	}
	
	public string 	changeSceneMessage;
	public bool 	canOnlySpawn;
	public bool 	spawnsGhostForm;
	public bool 	elenaCanChangeForm = true;
	public bool 	overrideFacingDirection;
	public bool		turnedLeft;
	public bool		turnedRight;
	public TriggerFloorSound.groundType myFloorType = TriggerFloorSound.groundType.Stone;
	public bool	 	allowRun;
	
	public bool		playInsideSound;
	public bool 	spawnAsScared;
	public bool		doNotSpawn;
	public bool		faceBackOnExit;
	public bool		faceFrontOnExit;

	public doorIds	myDoorId = doorIds.one;
	
	public WW_Game_Action actionOnUse;
	public bool			completeStopForAction;
	public WW_Game_Action actionAfterSpawn;
	
	[HideInInspector]
	public string goToScene;
	[HideInInspector]
	public int gotoDoorId;
	public float pauseBeforeTransition = 0.6f;
	
	private float timer = 0f;
	
	// Use this for initialization
	public virtual void Start () {
		myButton = HandlePlayerInput.KEY_O;
		myButtonMsg = ScreenMessages.getFormatedMessageWithColors(changeSceneMessage,myButton);
		
		if(canOnlySpawn){
			isActive = false;
			deactivateTrigger();	
		}
	}

	public override bool triggerEnter(){
		base.triggerEnter();

		HandlePlayerInput.Current.VirtualController.GetComponent<VirtualController>().InspectButton.SwitchToUseButton();
		// Returns false in every case, after turning the on-screen inspect button into a use
		// button.
		return false;
	}
	
	public override void activateTrigger(){
		base.activateTrigger();

		if(actionOnUse) actionOnUse.perform();

		// With this set, actionOnUse is the whole effect: no save, no fade and no scene load
		// happen.
		if(completeStopForAction == true){
			Debug.Log(":GAME Changing scene stopped because of 'completeStopForAction'");
			return;
		}
		
		
		SaveLoadObjectState.saveAllAndClean(true);
		PlayerPrefs.SetInt("Player"+SavedSettings.PlayerId+"_DoorId",gotoDoorId);
		
		
		//Apply facing direction as player leaves screen
		if(faceBackOnExit){
			Player.changeAnimation("Look_Back",true,true);
			// The extra second lets the turn animation play before the countdown ends, and it also
			// lengthens the fade delay computed below.
			pauseBeforeTransition += 1f;
		} else if(faceFrontOnExit){
			Player.changeAnimation("Look_Front",true,true);
			pauseBeforeTransition += 1f;
		}
			
		Player.disableInputAndCollision(true);
		Player.facingDIrectionBeforeDoor = (int)Player.activeAniSpriteAnimator.Sprite.scale.x;
		
		Debug.Log(":GAME Changing scene. Doorid:"+ gotoDoorId +". Scene:"+goToScene+", key down:"+HandlePlayerInput.CURRENT_BUTTON_DOWN);
		
		destroy();
		
		//Fade timming
		float fadeDelay = (pauseBeforeTransition*0.9f);
		if((fadeDelay-=0.5f)< 0){ 
			fadeDelay=0;
		}
		MyCamera.darkenCamera(1,10f,0.5f,0,fadeDelay);
		timer =  pauseBeforeTransition;
	}
	
	public virtual void Update(){
		if(timer > 0){
			timer -= Time.deltaTime;
			if(timer < 0 ){
				// Zeroing the timer as it crosses below zero keeps loadNextScene from running
				// again on later frames.
				timer = 0f;
				loadNextScene();	
			}
		}
	}
	
	public virtual void loadNextScene(){
		//Give the user some visual feedback when saving
		MyCamera.Current.savingText.SetActive(true);
		
		Debug.Log(":GAME ***** Loading new scene..."+goToScene);
		WW_TransitionScene.transitiningTo(goToScene,WW_TransitionScene.SAVING);
	}
}
