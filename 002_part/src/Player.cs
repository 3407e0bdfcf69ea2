/*
 * Drives one player character through static fields that any code can reach. A single Player
 * instance on the human body copies its inspector references into those statics in Awake and
 * clears them in OnDestroy. Each Update turns HandlePlayerInput state into velocity, running,
 * trigger activation, pause, inventory and form changes, and every clip choice goes through
 * changeAnimation, which also times footstep and long-idle sounds. Leaving the body and returning
 * each take two stages: one method starts an animation, and a completion callback or a later call
 * finishes switching activeForm, activeFormObject and activeAniSpriteAnimator.
 * holdOffAnimationChange and inputDisabled gate that sequence, and die ends it by reloading the
 * scene.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Boo.Lang.Runtime;

[System.Serializable]
public class Player : MonoBehaviour {
	public 	AudioSource soundGhostFormOneOff;
	public 	AudioSource soundGhostFormRetract;
		
	/// <summary>
	/// Saved when leaving the body and restored by fromGhostToHuman, so a crawl or push speed
	/// survives a ghost trip while the ghost itself moves at speed_walk.
	/// </summary>
	static	   public		float	speedBeforeGhost;
	/// <summary>
	/// When true, Update still handles running, axis values and the rain check, but returns before
	/// inventory, triggers, pause, form changes and movement.
	/// </summary>
	static 	   public		bool 	inputDisabled;
	/// <summary>
	/// Door id read from PlayerPrefs in Awake and matched against each TriggerChangeScene's
	/// myDoorId to pick the spawn position.
	/// </summary>
	static	   public		int		spawnPoint;
	
	
	
	
	/// <summary>
	/// Units per second; Update multiplies each input direction by the current speed and writes the
	/// result straight into the rigidbody velocity.
	/// </summary>
	static	public float 				speed_walk							= 2.0f;
	static 	public float 				speed_crawl 						= 1.35f;
	static 	public float 				speed_pushpull						= 0.85f;
	static 	public float 				speed_run							= 3.2f;
	
	/// <summary>
	/// Minimum gap in seconds between two trigger activations or pause openings; Awake doubles it
	/// once, so nothing fires for 1.4 seconds after spawning.
	/// </summary>
	static  public float nextTriggTimePause = 0.7f;
	
	/// <summary>
	/// The form names are compared as strings throughout and choose the animation clip prefix in
	/// changeAnimation.
	/// </summary>
	static 	public						string FORM_HUMAN = "HUMANFORM";
	static 	public						string FORM_CROUCH = "CROUCHFORM";
	static 	public						string FORM_GHOST = "GHOSTFORM";
	static 	public						string FORM_WHISP = "WHISPFORM";

	static 	public	float 			ladderSpeed = 1;
	static 	public	float 			stairsSpeed = 1.0f;
	static  public float 					timeUntilIdle 						= 10;
	
					public	GameObject 	ghostFormPrefab;
	/// <summary>
	/// Current movement speed, swapped by running and form changes; each swap stores the old value
	/// first so it can be put back.
	/// </summary>
	static 			public 	float 		speed 								= speed_walk;
	static 			public	string 		activeForm;
	
	/// <summary>
	/// The object that input moves and the camera follows: the human body, or the spawned ghost
	/// while out of the body.
	/// </summary>
	static 			public	GameObject	activeFormObject;
	static 			public	GameObject  humanFormObject;
	static 			public	GameObject	ghostFormObject;
	
	
	static 			public	tk2dSpriteAnimator	activeAniSpriteAnimator;
	
	static 			public	bool		ghostFormActive;
	/// <summary>
	/// Set while an animation requested with waitTillFinished plays; changeAnimation refuses every
	/// other request until animationHeldOffEnough clears it.
	/// </summary>
	static			public	bool	 	holdOffAnimationChange;
	/// <summary>
	/// When set, form changes leave MyCamera.objectToFollow alone.
	/// </summary>
	static			public	bool		holdOffCameraObjectFollowChange;
	
	/// <summary>
	/// Object being pushed or pulled; it gets the same velocity as the player and stops the player
	/// turning to face the movement.
	/// </summary>
	static 	public 	GameObject dragObject;
	
	static 	public	bool		isClimbingStairs;
	
	public	 		GameObject 	elenaAmuletEditor;
					
	static			public	GameObject	elenaAmulet;
	static	 		public	float 		crntGlowStrength;
	static 			public	TriggerLight		crntLightActive;
	
	
	public GameObject GhostBackToBodyAni;
	public GameObject WhispFlahAniEditor;
	static public GameObject WhispFlahAni;
	
	/// <summary>
	/// Floor material index; it selects a block of clips in floorSounds, floorSoundsRun and
	/// whimperSounds.
	/// </summary>
	static	public int floorSoundType = 0;
	/// <summary>
	/// Alternates the two floor audio sources, so one step does not cut off the previous one.
	/// </summary>
	static    bool floorAudio1SrcPlaying = false;
	public 	AudioSource floorAudio1SrcEditor;
	static	public AudioSource floorAudio1Src;
	public AudioSource	floorAudio2SrcEditor;
	static	public AudioSource floorAudio2Src;
	public 	AudioClip[]	floorSoundsEditor;
	/// <summary>
	/// Indexed in blocks of eight per floor type, human clips at offset 0 and crouched at offset 4,
	/// and only the first three of each four are ever chosen.
	/// </summary>
	static	public AudioClip[] floorSounds;
	public 	AudioClip[]	floorSoundsRunEditor;
	/// <summary>
	/// Indexed in blocks of four per floor type; only the first three of each block are chosen.
	/// </summary>
	static	public AudioClip[] floorSoundsRun;
	
	static	public bool 	isDead=false;
	
	public 	AudioSource whimperAudioSrcEditor;
	static	public AudioSource whimperAudioSrc;
	public 	AudioClip[]	whimperSoundsEditor;
	/// <summary>
	/// Also blocks of four per floor type; a random one of the first three plays when a long idle
	/// starts.
	/// </summary>
	static	public AudioClip[] whimperSounds;
	
	public 	AudioSource emoteAudioSource;
	static	public bool 	isScared=false;
	
	/// <summary>
	/// Velocity components rebuilt from input every Update; zero when no direction is held for the
	/// current form.
	/// </summary>
	static public float key_x 							= 0;
	static public float key_y							= 0;
	static public bool mouseActive						= false;

	/// <summary>
	/// Time.time after which the next trigger or pause may open; pauseNow and the trigger loop both
	/// push it forward.
	/// </summary>
	static	   public		float	nextTriggTime;
	
	/// <summary>
	/// Time.time before which no new footstep may start, keeping steps at least 0.2 seconds apart.
	/// </summary>
	static  float nextStepTime = 0;
	/// <summary>
	/// Seconds spent on the idle clip, reset whenever a new clip starts; playLongIdleAnimation
	/// compares it with timeUntilIdle.
	/// </summary>
	static	public float	timeUntilIdle_counter;
	
	static public	bool		isRunning;
	
	static	 	public 		float 			savePreRunningSpeed;
	
	static	 	public 		bool 			isAbleToRun;
	static	 	public 		bool 			isInsideSpace;
	static	 	public 		bool 			isForcedToRunNow;
	
	/// <summary>
	/// Box collider shape captured in Awake and restored once the return-to-body animation
	/// finishes.
	/// </summary>
	static Vector3 elenaBoxIdle_Center ;
	static Vector3 elenaBoxIdle_Size;
	
	/// <summary>
	/// Written straight into sprite scale.x on spawn unless it is 0 or the door overrides facing,
	/// so only -1 or 1 give a normally sized sprite.
	/// </summary>
	static	public		int			facingDIrectionBeforeDoor;
	
	static public	bool 		canUseTriggers 						= true;
	static public	bool 		canSwitchForm 						= true;
	

	/// <summary>
	/// Camera culling masks that enterGhostRealm swaps between when entering and leaving the ghost
	/// state.
	/// </summary>
	public	LayerMask	visibleInGhost;
	public	LayerMask	visibleInHuman;
	
	public	AudioSource	runningNotAllowedSoundInside;
	public	AudioSource	runningNotAllowedSoundOutside;
	
	public	bool		isInsideTheWell;
	
	
	static public bool canLeavePossessedImmediately=true;
	static public bool dontShowCantRun = false;
	
	/// <summary>
	/// Puts the body on the player depth layer and publishes references to the statics. It then
	/// searches the scene's TriggerChangeScene objects for the saved door id and applies that
	/// door's position, floor, running, scared, facing and ghost-spawn settings. If no door
	/// matches, the body stays where the scene placed it.
	/// </summary>
	public void Awake () {
		
		
	Vector3 pos = transform.position;
	pos.z = WW_ZOrder.getZ(WW_ZOrder.Z.Player);
	transform.position = pos;
	
	
	
	
		nextTriggTime = Time.time+nextTriggTimePause*2;
	
		activeFormObject 		= gameObject; 
		humanFormObject			= gameObject;
		// Kept so animationHeldOffEnough can put the box back to this shape after the
		// return-to-body animation.
		elenaBoxIdle_Center		= humanFormObject.GetComponent<BoxCollider>().center;
		elenaBoxIdle_Size		= humanFormObject.GetComponent<BoxCollider>().size;
	
		// Inspector values are copied into statics so static methods such as changeAnimation and
		// die can use them without an instance.
		WhispFlahAni			=	WhispFlahAniEditor;
		floorAudio1Src		=	floorAudio1SrcEditor;
		floorAudio2Src		=	floorAudio2SrcEditor;
		floorSounds			=	floorSoundsEditor;
		floorSoundsRun  		=	floorSoundsRunEditor; 
		whimperAudioSrc		=	whimperAudioSrcEditor; 
		whimperSounds			=	whimperSoundsEditor;
	
		activeForm				=	FORM_HUMAN;
		activeAniSpriteAnimator	= 	activeFormObject.GetComponent<tk2dSpriteAnimator>();
		inputDisabled 			= 	false;
	
		if(!holdOffCameraObjectFollowChange)MyCamera.objectToFollow 	= 	activeFormObject;
	
		elenaAmulet				= elenaAmuletEditor;
		elenaAmulet.SetActive(false);
		
		HandlePlayerInput.cancelForces();
	
		// The key depends on the player slot, so slot 1 reads "Player1_DoorId"; a missing key
		// gives 0.
		spawnPoint=	PlayerPrefs.GetInt("Player"+SavedSettings.PlayerId+"_DoorId",0);
	
		Debug.Log(":PLAYER Looking for door ID:"+spawnPoint);
	
		UnityScript.Lang.Array spawnTriggerObjects 			= WW_ManageTriggersEvents.linkToInstance.getTriggersOfType("TriggerChangeScene");
		foreach (var spawnTriggerObjectTemp in spawnTriggerObjects) {
			TriggerChangeScene spawnTriggerObject = spawnTriggerObjectTemp as TriggerChangeScene;
			// Formats the enum's underlying number as decimal text, so spawnPoint 3 matches a door
			// whose myDoorId value is 3, whatever that member is called.
			string mydoorIDString = System.Enum.Format(typeof(TriggerChangeScene.doorIds), spawnTriggerObject.myDoorId, "d");
			if(spawnPoint.ToString()==mydoorIDString){
				Debug.Log(":PLAYER Spawning at door "+spawnPoint.ToString()+"["+mydoorIDString+"]");
				Vector3 tempVector = transform.position;
				tempVector.x = spawnTriggerObject.transform.position.x;
				transform.position = tempVector;
		
				tempVector = transform.position;
				tempVector.y = spawnTriggerObject.transform.position.y;
				transform.position = tempVector;
		
				floorSoundType = (int)(spawnTriggerObject.myFloorType);
				
				// These flags are only set here, never cleared; OnDestroy resets them to false.
				if(spawnTriggerObject.allowRun)isAbleToRun = true;
				if(spawnTriggerObject.spawnAsScared)isScared = true;
				if(spawnTriggerObject.playInsideSound) isInsideSpace=true;
					
				canSwitchForm	= spawnTriggerObject.elenaCanChangeForm;
				if(SavedData.getChapter()=="Chapter 4") canSwitchForm = false;
					
				// With an overriding door or no saved facing (0), the door's turnedLeft or
				// turnedRight decides; if both are set, turnedRight wins because it is applied
				// last.
				if(spawnTriggerObject.overrideFacingDirection || facingDIrectionBeforeDoor == 0){
					if(spawnTriggerObject.turnedLeft){
						Vector3 tempScale = activeAniSpriteAnimator.Sprite.scale;
						tempScale.x = -1;
						activeAniSpriteAnimator.Sprite.scale = tempScale;
					}
					if(spawnTriggerObject.turnedRight){
						Vector3 tempScale = activeAniSpriteAnimator.Sprite.scale;
						tempScale.x = 1;
						activeAniSpriteAnimator.Sprite.scale = tempScale;
					}
				}else{
					Vector3 tempScale = activeAniSpriteAnimator.Sprite.scale;
					tempScale.x = facingDIrectionBeforeDoor;
					activeAniSpriteAnimator.Sprite.scale = tempScale;
				}
					if(spawnTriggerObject.actionAfterSpawn)spawnTriggerObject.actionAfterSpawn.perform();
				
			// Stores the id again, so the reload after death spawns at the same door.
			PlayerPrefs.SetInt("Player"+SavedSettings.PlayerId+"_DoorId", spawnPoint);
			
			// Awake only hides the body, disables input and collision and sets the flag; Update
			// performs the switch with immediately set, which skips the slump animation and blur.
			if(spawnTriggerObject.spawnsGhostForm){
				canSwitchForm = false;
				spawnGhostImmediately_flag = true;
				
				disableInputAndCollision(true);
				
				humanFormObject.renderer.enabled=false;
			}
			}
		}
		
		
		
	}
	
	
	
	
	
	
	
	
	bool disableSpawningAtDoor;
	/// <summary>
	/// Set by Awake for ghost-spawning doors and consumed by the first Update that the rain check
	/// does not block.
	/// </summary>
	bool spawnGhostImmediately_flag = false;
	
	
	
	
	/// <summary>
	/// Reads input once per frame in a fixed order: running, movement axes, trigger-button
	/// remapping, platform key remapping and rain. After that, and only with input enabled, come
	/// inventory or triggers, then pause, form change or movement as one if/else chain. A frame
	/// that presses pause or changes form applies no movement, and a fired trigger returns before
	/// any of them.
	/// </summary>
	public	void Update() {
		crntGlowStrength = 0; // each frame the amulet triggers bid for the glow again in their LateUpdate
		
		//	KEY INPUT HANDLING....
		
		bool canRun = ((isForcedToRunNow || HandlePlayerInput.IS_RUN_BUTTON_DOWN) && !isClimbingStairs && !isInsideTheWell && !isRunning && activeForm==FORM_HUMAN && !holdOffAnimationChange && isAbleToRun) || isForcedToRunNow;
		// canRun is true whenever isForcedToRunNow is set, even on stairs or in ghost form;
		// otherwise it needs the run button plus every listed condition. The !isRunning test makes
		// the engage block run once per run.
		if(canRun){
			
			if(!isRunning){
					savePreRunningSpeed = speed;
					speed = speed_run;
					isRunning = true;
					Debug.Log(":PLAYER Running engaged. isAbleToRun:"+isAbleToRun+", isForcedToRunNow:"+isForcedToRunNow);
				}
			
			
		}else if(!HandlePlayerInput.IS_RUN_BUTTON_DOWN && isRunning && !isForcedToRunNow){
				isRunning = false;
					speed = savePreRunningSpeed;
					
					BoxCollider bc= humanFormObject.GetComponent<BoxCollider>();
					bc.center = new Vector3(0,-0.006249994f,0);
					bc.size = new Vector3(0.28f,0.95625f,8);
					
					Debug.Log(":PLAYER Running DIS-engaged. isAbleToRun:"+isAbleToRun);
					
				
		}
		
		
		// Human forms use only the sign of the input, giving exactly plus or minus speed; ghost
		// forms multiply by the force value itself. With speed_walk 2, holding right as human
		// gives key_x 2, while a ghost right force of 0.5 gives 1.
		if((activeForm==FORM_HUMAN || activeForm==FORM_CROUCH) && HandlePlayerInput.FORCE_LEFT_HUMAN==0 && HandlePlayerInput.FORCE_RIGHT_HUMAN==0)key_x = 0;
		else if((activeForm==FORM_GHOST || activeForm==FORM_WHISP) && HandlePlayerInput.FORCE_LEFT_GHOST==0 && HandlePlayerInput.FORCE_RIGHT_GHOST==0)key_x = 0;
		
		if((activeForm==FORM_HUMAN || activeForm==FORM_CROUCH)&& 				HandlePlayerInput.FORCE_LEFT_HUMAN					!=0){
						key_x = (-1				* speed);
				}else if((activeForm==FORM_GHOST || activeForm==FORM_WHISP)&& 	HandlePlayerInput.FORCE_LEFT_GHOST					!=0){
						key_x = (HandlePlayerInput.FORCE_LEFT_GHOST 		* speed);
				}
		
		// Assigned after the left case, so holding both ways moves right; the vertical pair below
		// works the same way, with down winning.
		if((activeForm==FORM_HUMAN || activeForm==FORM_CROUCH) && 				HandlePlayerInput.FORCE_RIGHT_HUMAN				!=0){
						key_x = (1				* speed);
				}else if((activeForm==FORM_GHOST || activeForm==FORM_WHISP) &&		HandlePlayerInput.FORCE_RIGHT_GHOST				!=0){
						key_x = (HandlePlayerInput.FORCE_RIGHT_GHOST 	* speed);
				}
		
		if((activeForm==FORM_HUMAN || activeForm==FORM_CROUCH) && HandlePlayerInput.FORCE_UP_HUMAN==0 && HandlePlayerInput.FORCE_DOWN_HUMAN==0)key_y = 0;
		else if((activeForm==FORM_GHOST || activeForm==FORM_WHISP) && HandlePlayerInput.FORCE_UP_GHOST==0 && HandlePlayerInput.FORCE_DOWN_GHOST==0)key_y =0;
		
		if((activeForm==FORM_HUMAN || activeForm==FORM_CROUCH)&& 				HandlePlayerInput.FORCE_UP_HUMAN				!=0){
						key_y = (1*				 speed);
				}else if((activeForm==FORM_GHOST || activeForm==FORM_WHISP) &&		HandlePlayerInput.FORCE_UP_GHOST				!=0){
						key_y = (HandlePlayerInput.FORCE_UP_GHOST  		* speed);
				}
		
		if((activeForm==FORM_HUMAN || activeForm==FORM_CROUCH)&& 				HandlePlayerInput.FORCE_DOWN_HUMAN				!=0){
						key_y = (-1*				 speed);
				}else if((activeForm==FORM_GHOST || activeForm==FORM_WHISP) && 		HandlePlayerInput.FORCE_DOWN_GHOST				!=0){
						key_y = (HandlePlayerInput.FORCE_DOWN_GHOST  	* speed);
				} 
				
				
				
			// In human form, held directions are rewritten into trigger button codes, so triggers
			// whose myButton is a direction key fire from the movement controls; horizontal input
			// overwrites vertical because it is assigned last.
			if(activeForm==FORM_HUMAN && HandlePlayerInput.CURRENT_BUTTON_DOWN != HandlePlayerInput.KEY_CHANGEFORM){
						if(HandlePlayerInput.FORCE_UP_HUMAN !=0){
						HandlePlayerInput.CURRENT_BUTTON_DOWN = HandlePlayerInput.KEY_TRIGGER_UP;
						}else if(HandlePlayerInput.FORCE_DOWN_HUMAN !=0){
							HandlePlayerInput.CURRENT_BUTTON_DOWN = HandlePlayerInput.KEY_TRIGGER_DOWN;
						}
						
						if(HandlePlayerInput.FORCE_LEFT_HUMAN !=0){
						HandlePlayerInput.CURRENT_BUTTON_DOWN = HandlePlayerInput.KEY_TRIGGER_LEFT;
						}else if(HandlePlayerInput.FORCE_RIGHT_HUMAN !=0){
							HandlePlayerInput.CURRENT_BUTTON_DOWN = HandlePlayerInput.KEY_TRIGGER_RIGHT;
						}
			}
			
			
		
		// On PLATFORM_OUYA, a KEY_U press becomes the form-change key in every form.
		if(HandlePlayerInput.ACTIVE_PLATFORM == HandlePlayerInput.PLATFORM_OUYA)
		if(HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_U)
		if(activeForm==FORM_HUMAN || activeForm==FORM_CROUCH){
													HandlePlayerInput.CURRENT_BUTTON_DOWN = HandlePlayerInput.KEY_CHANGEFORM;
		}else if(activeForm==FORM_GHOST || activeForm==FORM_WHISP){
													HandlePlayerInput.CURRENT_BUTTON_DOWN = HandlePlayerInput.KEY_CHANGEFORM;
		}

		// While rain is on, a form-change press is discarded, and the deferred ghost spawn waits
		// for a frame without that combination.
		if(WW_Manage_rain.isRainOn && 	HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_CHANGEFORM)HandlePlayerInput.CURRENT_BUTTON_DOWN = string.Empty;
			else if(spawnGhostImmediately_flag){
				fromHumanToGhost(true);
				spawnGhostImmediately_flag =  false;
			}
		
		//	EVERYTHING BELOW SHOULD STOP IF INPUT IS DISABLED
		if(inputDisabled)return;
		
		
		//	MESSAGE HANDLING
		if(HandlePlayerInput.CURRENT_BUTTON_DOWN==HandlePlayerInput.KEY_Y && activeForm!=FORM_WHISP && !isRunning && !Inventory.isAnimating){
			
			disableInputAndCollision(true);
			Inventory.makeVisible(true);
			changeAnimation("Idle");
			
		}else if(WW_ManageTriggersEvents.triggersActive.Count>=1 && HandlePlayerInput.CURRENT_BUTTON_DOWN != string.Empty && activeAniSpriteAnimator.CurrentClip.name != "Animation_AstralElena_Turn"){
			
			
			
			foreach(TriggerBasic t in WW_ManageTriggersEvents.triggersActive){
				
				
				
				if(HandlePlayerInput.CURRENT_BUTTON_DOWN==t.myButton || (t.myButton==HandlePlayerInput.KEY_O && HandlePlayerInput.ACTION_KEY_PRESSED)){
				
				if(Time.time > nextTriggTime) { 
				
				
					changeAnimation("Idle");
							
					t.preActivateTrigger();
					nextTriggTime = Time.time+nextTriggTimePause;
					
				
					return;			
				}
			}
		}
		
			
	}
		
		//	OPEN PAUSE
		if(HandlePlayerInput.CURRENT_BUTTON_DOWN==HandlePlayerInput.KEY_A){
			// pauseNow also fails during the cooldown or after death, but the press still skips
			// the movement branch this frame.
			if(pauseNow())return;
		}else if(HandlePlayerInput.CURRENT_BUTTON_DOWN==HandlePlayerInput.KEY_CHANGEFORM && activeForm!=FORM_CROUCH && canSwitchForm && !holdOffAnimationChange){
			WW_ManageTriggersEvents.releaseAllActiveTriggers();
			HandlePlayerInput.CURRENT_BUTTON_DOWN = string.Empty;
			
			activeFormObject.rigidbody.velocity = new Vector3(0,0,0);
			
			float animationDirection = activeAniSpriteAnimator.Sprite.scale.x;
			if(activeForm==FORM_HUMAN){
				fromHumanToGhost();
			}else {
				fromGhostToHuman();
			}
			
			
		}else{
		
		// Velocity is overwritten every frame, so movement starts and stops at once; human forms
		// always get zero vertical velocity here.
		Vector3 forceVector = new Vector3(key_x,0,0);
		
		if(activeForm==FORM_GHOST || activeForm==FORM_WHISP)forceVector.y = key_y;
		activeFormObject.rigidbody.velocity 	= 	forceVector;
		
		if(dragObject)dragObject.rigidbody.velocity = forceVector;
				
		// Whisp moves at half speed and skips the facing and animation handling below; crouch is
		// also halved but keeps it.
		if(activeForm==FORM_WHISP)activeFormObject.rigidbody.velocity = activeFormObject.rigidbody.velocity/2;
		else{
			if(activeForm==FORM_CROUCH)activeFormObject.rigidbody.velocity = activeFormObject.rigidbody.velocity/2;
		
			// A positive sprite scale.x means facing right. Moving against the facing flips the
			// sprite and plays Turn held, which in human form also disables input until it ends.
			// While dragging, no flip happens, so changeAnimation picks Push or Pull instead.
			if (forceVector.x < 0) {
				if (activeAniSpriteAnimator.Sprite.scale.x != -Mathf.Abs(activeAniSpriteAnimator.Sprite.scale.x) && !dragObject) {
					Vector3 tempScale = activeAniSpriteAnimator.Sprite.scale;
					tempScale.x = -Mathf.Abs(tempScale.x);
					activeAniSpriteAnimator.Sprite.scale = tempScale;
					if(activeForm==FORM_HUMAN)changeAnimation("Turn",true,true);
						else if(activeForm==FORM_GHOST) changeAnimation("Turn",true,false);
				}else{
					changeAnimation("Walk");
				} 
			} else if (forceVector.x > 0) {
				if (activeAniSpriteAnimator.Sprite.scale.x != Mathf.Abs(activeAniSpriteAnimator.Sprite.scale.x) && !dragObject) {
					Vector3 tempScale = activeAniSpriteAnimator.Sprite.scale;
					tempScale.x = Mathf.Abs(tempScale.x);
					activeAniSpriteAnimator.Sprite.scale = tempScale;
					if(activeForm==FORM_HUMAN)changeAnimation("Turn",true,true);
						else if(activeForm==FORM_GHOST)changeAnimation("Turn",true,false);
				}else{
					changeAnimation("Walk");
				} 
			} else if (forceVector.y != 0) {
				changeAnimation("Walk");
			} else {
				
				changeAnimation("Idle");
				
			}
			
			
			
			
			
			
		}//end else
		
		} //end else		
		
	}

	
	/// <summary>
	/// Opens the level pause only when a LevelLoader exists, the shared cooldown has passed and the
	/// player is alive. It then stops camera shake, restarts the cooldown and returns true.
	/// </summary>
	public static bool pauseNow(){
		if(LevelLoader.Current && Time.time >= nextTriggTime && !isDead){
		LevelLoader.Current.OpenPause();
		MyCamera.shakeCameraStop();
		nextTriggTime = Time.time+nextTriggTimePause;
		
		return true;
		} 
		
	return false;	
	}
	
	
	public	void fromHumanToGhost		() { fromHumanToGhost(false);}
	
	/// <summary>
	/// Saves the current speed, forces walk speed and flips the virtual controller button first.
	/// Normally it plays Slump_Leave held with input disabled, then replaces the callback that
	/// changeAnimation installed, so the ghost stage starts when the slump ends;
	/// fromHumanToGhost_GhostTime calls animationHeldOffEnough itself. With immediately set, it
	/// skips straight to that stage.
	/// </summary>
	public	void fromHumanToGhost		(bool immediately) {
		Debug.Log(":PLAYER fromHumanToGhost()"+activeAniSpriteAnimator);
		
		
		
		speedBeforeGhost = speed;
		speed = speed_walk; 
		VirtualController virtualController 	= (HandlePlayerInput.Current.VirtualController.GetComponent(typeof(VirtualController))) as VirtualController;
		virtualController.ChangeFormButton.SwitchToHumanButton();
		
		if(!immediately){
			
			
			changeAnimation("Slump_Leave",true,true);
			
			if(HandlePlayerInput.ACTIVE_PLATFORM != HandlePlayerInput.PLATFORM_OUYA) {
				
				
				// The blur centre is in viewport fractions: a body at pixel (480, 270) on a 960 by
				// 540 screen gives (0.5, 0.5).
				Vector3 screenPosition = MyCamera.mainCam.WorldToScreenPoint(humanFormObject.transform.position);
				Vector2 myCenterTemp = new Vector2(screenPosition.x/Screen.width, screenPosition.y/Screen.height);
				
				
					
				MyCamera.Current.blurComponent.enabled		=	true;
				MyCamera.Current.blurComponent.center		=	myCenterTemp;
					
					
				// Blur rises from 0 to 0.075 over 1.4 seconds, falls back to 0 over 0.7 seconds
				// and is then disabled.
				MyCamera.Current.blurComponent.amount = 0;
													HOTween.To(MyCamera.Current.blurComponent, 1.4f, new TweenParms()		.Prop("amount", 0.075f)		.Ease(EaseType.EaseOutQuad)
													.OnComplete(delegate() {
														
														HOTween.To(MyCamera.Current.blurComponent, 0.7f, new TweenParms()		.Prop("amount", 0)		.Ease(EaseType.EaseOutQuad)
														.OnComplete(delegate() {
																						 
														MyCamera.Current.blurComponent.enabled=false;
													}));
										
													}));
				
				
				
				activeAniSpriteAnimator.AnimationCompleted = delegate { fromHumanToGhost_GhostTime(); };
			}else{
				activeAniSpriteAnimator.AnimationCompleted = delegate { fromHumanToGhost_GhostTime(); };
			}
		}else{
			disableInputAndCollision(true);
			fromHumanToGhost_GhostTime();
		}
		
		
		// In the immediate branch activeFormObject is already the ghost by now; in the animated
		// branch this still targets the human body.
		activeFormObject.collider.isTrigger = false;
	}
	
	
	
	
	/// <summary>
	/// Second stage of leaving the body. animationHeldOffEnough first releases the Slump_Leave hold
	/// and re-enables input. Slump_Idle must play while activeForm is still human so the body's
	/// clip gets the human prefix. The ghost then spawns on the ghost depth layer with its capsule
	/// disabled, becomes the active object with the body's facing, and plays leavebody held; its
	/// completion finishes the setup in animationHeldOffEnough.
	/// </summary>
	public	void fromHumanToGhost_GhostTime() {
		Debug.Log(":PLAYER fromHumanToGhost_GhostTime()");
		animationHeldOffEnough();
		
		changeAnimation("Slump_Idle");
		activeForm				=	FORM_GHOST;
		ghostFormActive			=	true;
		speed = speed_walk;
		ghostFormObject 					= 	Instantiate(ghostFormPrefab, transform.position,transform.rotation) 	as GameObject;
		
		Vector3 pos = ghostFormObject.transform.position;
		pos.z = WW_ZOrder.getZ(WW_ZOrder.Z.GhostFormPlayer);
		ghostFormObject.transform.position = pos;	
		
		
		
		soundGhostFormOneOff.Play();
		
		ghostFormObject.GetComponent<CapsuleCollider>().enabled	=false;
		
		
		
		activeFormObject		= ghostFormObject;
		float animationDirection = activeAniSpriteAnimator.Sprite.scale.x;
		
		
		
		activeAniSpriteAnimator = activeFormObject.GetComponent<tk2dSpriteAnimator>();
		Vector3 tempScale = activeAniSpriteAnimator.Sprite.scale;
		tempScale.x = animationDirection;
		activeAniSpriteAnimator.Sprite.scale = tempScale;
		
		
		changeAnimation("leavebody", true,true);
		
		if(!holdOffCameraObjectFollowChange)MyCamera.objectToFollow 	= 	activeFormObject;
		
		enterGhostRealm(true);
	}

	
	/// <summary>
	/// Starts the return, and only if a ghost exists. It disables input and collision on the ghost
	/// and restores speed. It also plays the retract sound, leaves a mirrored return animation
	/// where the ghost was and destroys the ghost. activeForm is still ghost afterwards;
	/// fromGhostToHuman_HumanTime completes the switch.
	/// </summary>
	public	void fromGhostToHuman() {
		
		if(!ghostFormObject)return;
		
		
		VirtualController virtualController 	= (HandlePlayerInput.Current.VirtualController.GetComponent(typeof(VirtualController))) as VirtualController;
		virtualController.ChangeFormButton.SwitchToSpectralButton();
		
		disableInputAndCollision(true);
		
		speed			= speedBeforeGhost; 
		Debug.Log(":PLAYER ---- Turning from ghost to human, ");
		if(activeAniSpriteAnimator.CurrentClip != null)Debug.Log(":ANIMATION ---- "+activeAniSpriteAnimator.CurrentClip.name+", "+activeForm);
		
		
		soundGhostFormRetract.Play();
		
		
		GameObject lastGhostBodyReturnAni 	= 	Instantiate(GhostBackToBodyAni, activeFormObject.transform.position,activeFormObject.transform.rotation) as GameObject;
		
		//	Mirror left or right...
		float animationDirection = activeAniSpriteAnimator.Sprite.scale.x;
		
		Vector3 tempScale = lastGhostBodyReturnAni.GetComponent<tk2dSpriteAnimator>().Sprite.scale;
		tempScale.x = animationDirection;
		lastGhostBodyReturnAni.GetComponent<tk2dSpriteAnimator>().Sprite.scale = tempScale;
		
		Destroy(ghostFormObject.gameObject); 
		audio.Stop();
		

	}
		
	
	/// <summary>
	/// Completes the return. The camera target and active triggers are reset on every call. The
	/// form variables, Slump_Return, leaving the ghost realm and the double-vision effect only
	/// happen when the form is not already human. Slump_Return is held with input disabled until
	/// animationHeldOffEnough restores the body's box collider.
	/// </summary>
	public static void fromGhostToHuman_HumanTime() {
		
		
	
		if(!holdOffCameraObjectFollowChange) MyCamera.objectToFollow 	= 	humanFormObject;
		
		
		WW_ManageTriggersEvents.releaseAllActiveTriggers();
		
		
		if(activeForm!=FORM_HUMAN){
		activeForm				=	FORM_HUMAN;
		activeFormObject 		= 	humanFormObject;
		ghostFormObject 		= 	null;
		ghostFormActive			=	false; 	
		activeAniSpriteAnimator	= 	activeFormObject.GetComponent<tk2dSpriteAnimator>();
			
			changeAnimation("Slump_Return",true,true);
		
		// This method is static, so leaving the ghost realm goes through the body's Player
		// component.
		humanFormObject.GetComponent<Player>().enterGhostRealm(false);	
		
		if(HandlePlayerInput.ACTIVE_PLATFORM != HandlePlayerInput.PLATFORM_OUYA) {
				
					
				MyCamera.Current.doubleVisComponent.enabled=	true;	
				MyCamera.Current.doubleVisComponent.displaceX		=	0;
					
				// displaceX goes from 0 to 0.3 over 0.6 seconds and back to 0 over 1 second; then
				// the effect is disabled.
				HOTween.To(MyCamera.Current.doubleVisComponent, 0.6f, new TweenParms()		.Prop("displaceX", 0.3f)		.Ease(EaseType.EaseOutQuad)
					.OnComplete(delegate() {
						
						HOTween.To(MyCamera.Current.doubleVisComponent, 1f, new TweenParms()		.Prop("displaceX", 0)		.Ease(EaseType.EaseOutQuad)
						.OnComplete(delegate() {			 
													
							MyCamera.Current.doubleVisComponent.enabled=false;
					}));
										
					}));
				
				
				
		}
		
	
		
		
		}
		
	}
	
	
	
	
	/// <summary>
	/// Completion handler for held animations, also called directly. After Slump_Return it restores
	/// the box saved in Awake. After the ghost's leavebody it switches on the ghost's children and
	/// fades each Light's intensity, or otherwise the Light2D radius, up from 0 over one second. It
	/// also swaps the box collider for the capsule and shifts the ghost. In every case it clears
	/// the hold and callback, re-enables input and collision and plays Idle.
	/// </summary>
	static	public void animationHeldOffEnough(){
			if(!activeAniSpriteAnimator)return;
			
			Debug.Log(":ANIMATION animationHeldOffEnough: "+activeAniSpriteAnimator.CurrentClip.name);
		if(activeAniSpriteAnimator.CurrentClip.name == "Animation_Elena_Slump_Return"){
				humanFormObject.GetComponent<BoxCollider>().size	= elenaBoxIdle_Size;
				humanFormObject.GetComponent<BoxCollider>().center	= elenaBoxIdle_Center;
		}else if(activeAniSpriteAnimator.CurrentClip.name == "Animation_AstralElena_leavebody"){
				foreach(Transform t in ghostFormObject.transform){
					t.gameObject.SetActive(true);
					
					Light LightObj=  t.gameObject.GetComponent<Light>();
					
					if(LightObj!=null){
						float fullIntensity=LightObj.intensity;
						LightObj.intensity = 0;
						HOTween.To(LightObj,1,"intensity",fullIntensity); 
						
					}else{
						Light2D LightObj2D=  t.gameObject.GetComponent<Light2D>();
						float fullRadius=LightObj2D.LightRadius;
						LightObj2D.LightRadius=0;
						HOTween.To(LightObj2D,1,"LightRadius",fullRadius);
					}
				}
				
				Destroy(ghostFormObject.GetComponent<BoxCollider>());
				ghostFormObject.GetComponent<CapsuleCollider>().enabled=true;
				
				// scale.x divided by its absolute value is 1 or -1, so a right-facing ghost moves
				// 0.08629 left and a left-facing one the same distance right, then 0.256234 up.
				Vector3 tempVector = ghostFormObject.transform.position;
				tempVector.x = ghostFormObject.transform.position.x - 0.08629f*(activeAniSpriteAnimator.Sprite.scale.x/Mathf.Abs(activeAniSpriteAnimator.Sprite.scale.x));
				ghostFormObject.transform.position = tempVector;
				
				tempVector = ghostFormObject.transform.position;
				tempVector.y = ghostFormObject.transform.position.y + 0.256234f;
				ghostFormObject.transform.position = tempVector;
				
				tempVector = ghostFormObject.transform.position;
				tempVector.z = WW_ZOrder.getZ(WW_ZOrder.Z.GhostFormPlayer);
				ghostFormObject.transform.position = tempVector;
			}
			
			holdOffAnimationChange=false;
			activeAniSpriteAnimator.AnimationCompleted =null;
			disableInputAndCollision(false);
			changeAnimation("Idle");
		}
	
	
	static	public	void changeAnimation		(string aniName) {
		changeAnimation(aniName,false,false);
	}
	
	/// <summary>
	/// Maps a short name such as "Walk" to a full clip name: it adds the form prefix and
	/// substitutes push, pull, scared and run variants. It plays the clip only if it differs from
	/// the current one and times footsteps from the current frame. Returns false when a hold blocks
	/// it, there is no animator, or a long idle just started; otherwise true.
	/// </summary>
	static public	bool changeAnimation		(string aniName, bool waitTillFinished, bool disableInput) {
		
		
		// A long idle clip yields to any request except Idle: its hold and callback are dropped so
		// the new clip can play.
		if(activeAniSpriteAnimator && activeAniSpriteAnimator.CurrentClip!=null)if(activeAniSpriteAnimator.CurrentClip.name == "Animation_Elena_Idle_Long1" || activeAniSpriteAnimator.CurrentClip.name == "Animation_Elena_Idle_Long2")if(aniName != "Idle"){
			
			
			holdOffAnimationChange=false;
			activeAniSpriteAnimator.AnimationCompleted =null;
			
			
		}
		
		if(holdOffAnimationChange)return false;
		
				
		
		
		
		if(!activeAniSpriteAnimator)return false;
		
		
		// A held request installs animationHeldOffEnough as the completion callback; callers that
		// need a different finish overwrite it afterwards.
		if(waitTillFinished){
			holdOffAnimationChange = true;
			Debug.Log(":ANIMATION Wait for this animation to finish '"+aniName+"', "+activeForm);
			
			if(activeAniSpriteAnimator.AnimationCompleted!=null)Debug.LogError("[AnimationCompleted] Not null!");
			activeAniSpriteAnimator.AnimationCompleted = delegate { animationHeldOffEnough(); };
			
			if(disableInput)disableInputAndCollision(true);
				
			
		}
		
		string animePrefix = null;
		
		if(activeForm==FORM_HUMAN)				animePrefix = "Animation_Elena_";
			else if(activeForm==FORM_CROUCH)	animePrefix = "Animation_ElenaCrouched_";
			else if(activeForm==FORM_GHOST)		animePrefix = "Animation_AstralElena_";
			else if(activeForm==FORM_WHISP)		animePrefix = "Animation_Whisp_";
			else Debug.LogError("Unknown animation form! '"+activeForm+"'");
		
		//	Do we push or pull?
		if(dragObject && activeForm==FORM_HUMAN){
			if(aniName == "Walk"){
				if(activeAniSpriteAnimator.Sprite.scale.x>0){
					if(HandlePlayerInput.FORCE_RIGHT_HUMAN !=0){
						aniName = "Push";
					}else{
						aniName = "Pull";
					}
				}else{
					if(HandlePlayerInput.FORCE_LEFT_HUMAN !=0){
						aniName = "Push";
					}else{
						aniName = "Pull";
					}
				} 
			}
			
			if(aniName == "Idle"){
				aniName = "Pushpull_Idle";
			}
			
			
		}
		
		
		if(isScared){
			if(aniName == "Walk" && activeForm==FORM_HUMAN)		aniName = "Walk_Scared";
			else if(aniName == "Idle" && activeForm==FORM_HUMAN)aniName = "Idle_Scared";
		}
		
		
		// Running only upgrades walk clips in human form.
		if(isRunning){
			if(aniName=="Walk" || aniName=="Walk_Scared"){
				if(activeForm==FORM_HUMAN){
					aniName = "Run";
				}
			}
		}
		
		
		
		// Comparing full clip names keeps a per-frame call from restarting the same clip; only a
		// real change resets the idle counter.
		if(activeAniSpriteAnimator.CurrentClip!=null){
		if(activeAniSpriteAnimator.CurrentClip.name !=animePrefix+aniName){
			
			activeAniSpriteAnimator.Play(animePrefix+aniName);
			timeUntilIdle_counter=0;
				
		}
			
		// Idle requests feed the long-idle timer. When it fires, a whimper for the floor type
		// plays, for example index 4, 5 or 6 for floor type 1.
		if(aniName=="Idle" ){
			if(playLongIdleAnimation()){
				int clipBase 		= floorSoundType*4;
				whimperAudioSrc.clip 	= whimperSounds[clipBase + UnityEngine.Random.Range(0,3)];
				whimperAudioSrc.Play();
				return false;
			}
		}
			
		}else{
			
			
			// With no current clip yet, the clip plays without comparison or idle timing.
			activeAniSpriteAnimator.Play(animePrefix+aniName);
			
		}
		
		//	FLOOR SOUNDS
		if(aniName=="Walk" || aniName=="Run" || aniName=="Walk_Scared"){
			
			bool 	needsToPlaySound 	= false;
			AudioClip[] 	tempSoundArray 	= null;
			int		clipBase 		= 0;
			
			
			
			if(aniName=="Walk" || aniName=="Walk_Scared"){
				// For floor type 2 the walk base is 16, or 20 crouched, plus 0 to 2, so human
				// clips 16 to 18.
				clipBase 		= floorSoundType*8;
				tempSoundArray 		= floorSounds;
			}else if(aniName=="Run"){
				clipBase 		= floorSoundType*4;
				tempSoundArray 		= floorSoundsRun;
			}
			
			if(activeForm==FORM_CROUCH){
				clipBase += 4;
				if(activeAniSpriteAnimator.CurrentFrame == 0 ){
					needsToPlaySound = true;
					floorAudio1SrcPlaying = true;
				}else if(activeAniSpriteAnimator.CurrentFrame == 7){
					needsToPlaySound = true;
					floorAudio1SrcPlaying = false;
				}
			}else if(activeForm==FORM_HUMAN){
				if(aniName=="Walk"){
					if(activeAniSpriteAnimator.CurrentFrame == 8 ){
						needsToPlaySound = true;
						floorAudio1SrcPlaying = true;
					}else if(activeAniSpriteAnimator.CurrentFrame == 20){
						needsToPlaySound = true;
						floorAudio1SrcPlaying = false;
					}
				}else if(aniName=="Run"){
					if(activeAniSpriteAnimator.CurrentFrame == 2 ){
						needsToPlaySound = true;
						floorAudio1SrcPlaying = true;
					}else if(activeAniSpriteAnimator.CurrentFrame == 7){
						needsToPlaySound = true;
						floorAudio1SrcPlaying = false;
					}
				}else{
					if(activeAniSpriteAnimator.CurrentFrame == 5 ){
						needsToPlaySound = true;
						floorAudio1SrcPlaying = true;
					}else if(activeAniSpriteAnimator.CurrentFrame == 13){
						needsToPlaySound = true;
						floorAudio1SrcPlaying = false;
					}
				}
			}
			
			
			if(needsToPlaySound){
			// Steps closer than 0.2 seconds are dropped, and the pitch varies between 0.96 and
			// 1.04.
			if(Time.time > nextStepTime) {
				
				if(floorAudio1SrcPlaying){
					floorAudio1Src.clip 							= tempSoundArray[clipBase + UnityEngine.Random.Range(0,3)];
					floorAudio1Src.pitch							= UnityEngine.Random.Range(0.96f,1.04f);
					floorAudio1Src.Play();
				}else{
					floorAudio2Src.clip 							= tempSoundArray[clipBase + UnityEngine.Random.Range(0,3)];
					floorAudio2Src.pitch							= UnityEngine.Random.Range(0.96f,1.04f);
					floorAudio2Src.Play();
				}//end else
				nextStepTime = Time.time+0.2f;
			}
			}//end if	
		}
		
		
		return true;
	}
	
	
	
	
	/// <summary>
	/// Setting the flag turns the active collider into a trigger so it stops blocking physically,
	/// sets inputDisabled, and zeroes the velocity of the player and any dragged object; clearing
	/// it only reverses the first two.
	/// </summary>
	static	public void disableInputAndCollision(bool flag){
		if(!activeFormObject)return;
		
		activeFormObject.collider.isTrigger	=	flag;
		inputDisabled 		= 	flag;
		
		if(flag){
			activeFormObject.rigidbody.velocity = new Vector3(0,0,0);
			if(dragObject)dragObject.rigidbody.velocity = new Vector3(0,0,0);
		}
	
	}
	
	
	
	
	/// <summary>
	/// Counts frame time only in human form and while the game is not paused. After timeUntilIdle
	/// seconds (10 the first time) it plays Idle_Long1 or Idle_Long2 with equal chance, held, so
	/// only non-Idle requests can cut it short. It then picks a new threshold between 7.5 and 12.5
	/// seconds.
	/// </summary>
	static	 	public 		bool playLongIdleAnimation(){
			if(activeForm!=FORM_HUMAN || SavedSettings.IsGamePaused)return false;
			timeUntilIdle_counter+=Time.deltaTime;
				if(timeUntilIdle_counter>=timeUntilIdle){
					
					if((UnityEngine.Random.Range(0,2))<=0)	changeAnimation("Idle_Long1"	,true, false);
					else									changeAnimation("Idle_Long2"	,true, false); 
						
						timeUntilIdle = UnityEngine.Random.Range(7.5f,12.5f);
						timeUntilIdle_counter = 0;
					
					return true;
					
				}
			return false;
	}
	

	
	
	
	
	/// <summary>
	/// Switches the camera culling mask between the ghost and human masks. Entering plays the
	/// ghost's audio and enables bloom except on PLATFORM_OUYA. Leaving stops that audio if the
	/// ghost still exists and disables bloom and blur on every platform. Always returns true.
	/// </summary>
	public	bool enterGhostRealm (bool flag) {
		
		Debug.Log("GHOST REALM!"+flag);
		
		if(flag){
			MyCamera.mainCam.cullingMask = (int)visibleInGhost;
			
			ghostFormObject.audio.Play();
			if(HandlePlayerInput.ACTIVE_PLATFORM != HandlePlayerInput.PLATFORM_OUYA) MyCamera.Current.bloomComponent.enabled=true;
		}else{
			MyCamera.mainCam.cullingMask = (int)visibleInHuman;
			if(ghostFormObject)ghostFormObject.audio.Stop();
			MyCamera.Current.bloomComponent.enabled=false;
			MyCamera.Current.blurComponent.enabled=false;
		}
		
		return true;
	}
	
	
	
	/// <summary>
	/// Marks death, which blocks pauseNow, and pulls a ghost straight back into the body, leaving
	/// Slump_Return as the current clip. Unless the human is on the ladder clip,
	/// animationHeldOffEnough clears any hold (restoring the box after Slump_Return) so Death can
	/// play held. The collider is made solid again because the held request turned it into a
	/// trigger, and a drag of 9999 stops sliding. After 2.5 seconds it reloads the current scene.
	/// </summary>
	static	public	IEnumerator die(){
		
		Debug.Log(":PLAYER Player die(). form:["+activeForm+"] animation:["+activeAniSpriteAnimator.CurrentClip.name+"]");
		 	isDead = true;
		
		MyCamera.shakeCameraStop();
		
		if(activeForm==FORM_GHOST || activeForm==FORM_WHISP) {
			humanFormObject.GetComponent<Player>().fromGhostToHuman();
			
			fromGhostToHuman_HumanTime();
		}
		
		if(activeAniSpriteAnimator.CurrentClip.name!="Animation_Elena_Ladder"){
			animationHeldOffEnough();
			activeForm				=	FORM_HUMAN;
														
			changeAnimation("Death",true,true);
		
			humanFormObject.GetComponent<BoxCollider>().isTrigger=false;
			humanFormObject.rigidbody.drag 		= 	9999;
		}else{
			inputDisabled				= 	true;
		}
		 
		 
		 // The music manager is optional; when present, it is told of the death and again before
		 // the reload.
		 GameObject			musicManagerGO 		= 	GameObject.FindWithTag("MusicManager");
		 MusicManager		musicManager 		= 	null;
		 
		 if(musicManagerGO)			musicManager	= (MusicManager) musicManagerGO.GetComponent(typeof(MusicManager));
		 if(musicManager)			musicManager.PlayerDied();
		 
		 MyCamera.darkenCamera(1,15, 1,0.01f, 0.5f);
		
		
		yield return new WaitForSeconds(2.5f);
		
		
		
		
		
		Debug.Log(":PLAYER PLAYER DIED, reloading scene");
		if(musicManager)			musicManager.PlayerRespawned();
		
		Application.LoadLevel(Application.loadedLevel);
	}
	
	

	
	
	
	
	
	static	public	void	playEmoteSound(AudioClip clip){
		
		Debug.Log("Playing emote sound:"+clip);
		
		// Always uses the body's emote source; a clip that arrives while another plays is dropped,
		// not queued.
		AudioSource emoteAudioSource = humanFormObject.GetComponent<Player>().emoteAudioSource;
		if(emoteAudioSource.isPlaying)return;
		
		emoteAudioSource.clip = clip;
		emoteAudioSource.Play();
	}
	
	
	
	
		/// <summary>
		/// Static fields outlive the scene reload in die, so this resets the ones assigned here for
		/// the next Player. spawnPoint and facingDIrectionBeforeDoor are not touched, so they carry
		/// over.
		/// </summary>
		public	 void OnDestroy(){
			
			activeFormObject			=	null;
			humanFormObject				=	null;
			activeForm					=	null;
			activeFormObject			=	null;
			humanFormObject				=	null;
			ghostFormObject				=	null;
			activeAniSpriteAnimator		=	null;
			ghostFormActive				=	false;
			holdOffAnimationChange		=	false;
			MyCamera.objectToFollow 		= 	null;
			holdOffCameraObjectFollowChange = false;
			soundGhostFormOneOff		=	null;
			soundGhostFormRetract		=	null;
		
			speed						=	speed_walk;
			inputDisabled				=	false;
			
			
				if(dragObject)Debug.Log("_____________________________________________DRAG OBJECT HERE___________________________________");
			
		
		canUseTriggers				=	true;
			canSwitchForm				=	true;

			WhispFlahAni				=	null;
			floorAudio1SrcPlaying	=	false;
			floorAudio1Src			=	null;
			floorAudio2Src 			= 	null;
			floorSounds				=	null;
			key_x						=	0; 
			key_y						=	0; 
			mouseActive				=	false;
			nextTriggTime				=	0;
			isDead						=	false;
			isScared					=	false;
			isRunning					=	false;
			isAbleToRun 				= 	false;
			isInsideSpace 				=	 false;
			isForcedToRunNow			= 	false;
			isClimbingStairs			=	false;
			dontShowCantRun				= false;
			
			
			
			canLeavePossessedImmediately = true;

		}



		
		/// <summary>
		/// Initialises HOTween with the three flags as given.
		/// </summary>
		public	void Main() {
			HOTween.Init(true, false, true);
		}
	
}
