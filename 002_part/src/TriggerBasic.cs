using UnityEngine;
 
////////////////////////////////////////
//////////MAIN BASIC TRIGGER////////////
////////////////////////////////////////
[System.Serializable]
public class TriggerBasic : MonoBehaviour {

	public enum triggerReactsWith { ghost, human, both, none } 
	public bool _isActive = true; 
	public bool playInspectAnimation = false;
    public bool objectBehindElena = true;
	public triggerReactsWith triggerCollider = triggerReactsWith.both;
	public enum sensitivityAreaOpts { circle, rectangle } 
	public sensitivityAreaOpts sensitivityArea = sensitivityAreaOpts.circle;
	public bool needToFaceTrigger = false;
	public GameObject[] references;
	public TriggerBasic[] disableTriggersWhenActivated;
	public AudioSource audioSourceLink;
	public string CustomPropertiesOfThis = "-> Trigger. Edit Values Bellow.";
	
 	//--------------------------------------------
	//DO NOT EDIT (hidden to the interface!!!)
	//These are just a description of an instance of a trigger
	//--------------------------------------------
	public string myButton = HandlePlayerInput.KEY_O;
	[HideInInspector]
	public string myButtonMsg = "ddefault message";
	[HideInInspector]
	public float sensitivityRadius = 0.25f;
	[HideInInspector]
	public float sensitivityX = 0.25f;
	[HideInInspector]
	public float sensitivityY = 0.25f;
	[HideInInspector]
	public bool needItemToActivate = false;
    [HideInInspector]
    public bool leaveItemInInventory = true;
	[HideInInspector]
	public string itemUsedToActivate = "";
	[HideInInspector]
	public AudioClip itemSoundWhenNoItem;
	[HideInInspector]
	public AudioClip itemSoundWhenYesItem;
	[HideInInspector]
	public string itemMsgWhenNoItem;
	[HideInInspector]
	public string itemMsgWhenYesItem;
	[HideInInspector]
 	public bool loadedFromSavedState = false;
	
	public static int triggerIdCounter = 0; 
	[HideInInspector]
    public int myTriggerId = 0;
    public static GameObject initSceneObj;
    
	public AudioClip emoteOnTriggerEnter;
	[HideInInspector]
	public bool emoteOnTriggerEnterPlayed = false;
 	public AudioClip emoteOnTriggerActivate;
	[HideInInspector]
	public bool emoteOnTriggerActivatePlayed = false;
	public string ObjParentAndName;
	[HideInInspector]
	public bool triggerEntered = false;
	
	//************************************************	 
	//IMPLEMENTED
	//************************************************ 
	//SET AND GET MEMBER VARIABLE ****
	public virtual bool isActive{
	  get{ return _isActive;}
	  set{ _isActive = value; }
	}
	//************************************************
	public virtual void Awake () {
	   
	   if(triggerIdCounter == 0){
		   //INIT ID NUMBER
		   triggerIdCounter = 0;// this has to be the first object in the first scene...	
	   }

	   triggerIdCounter++;
	   myTriggerId = TriggerBasic.triggerIdCounter;
    
	   WW_ManageTriggersEvents.linkToInstance.registerTrigger( this );

	   sensitivityRadius = this.transform.localScale.x / 2; 
	   sensitivityX =  this.transform.localScale.x / 2; 
	   sensitivityY =  this.transform.localScale.y / 2; 
	   
	   ObjParentAndName = ""+this.transform.root.gameObject.name+">"+this.gameObject.name+">"+Application.loadedLevelName;
	}//-------------------

	//************************************************
	public virtual bool triggerReacts( ){
		if( Player.activeFormObject.gameObject.tag == "HumanForm" 
			&& (triggerCollider == triggerReactsWith.ghost 
			|| triggerCollider == triggerReactsWith.none) ){		
			return false;}
		
		if( Player.activeFormObject.gameObject.tag == "GhostForm" 
			&& (triggerCollider == triggerReactsWith.human 
			|| triggerCollider == triggerReactsWith.none) ){		
				return false;}

		if( this.needToFaceTrigger ){
		
			 Vector3 triggerPos = this.transform.position;  
			 Vector3 playerPos = Player.activeFormObject.transform.position;
		     //FOR THE HUMAN
		     if( Player.activeAniSpriteAnimator.Sprite.scale.x > 0 ){
				 if( !( playerPos.x > triggerPos.x ) ){ 
						return false; }
			 }
		     else if( Player.activeAniSpriteAnimator.Sprite.scale.x < 0 ){
				 if( !( playerPos.x < triggerPos.x ) ){ 
						return false;	}
			 }
		 }
		return true;
	}//-------------------

	//************************************************
	//When the player enters the sensitivity radius of the 
	//trigger
	public virtual bool triggerEnter( ){ 
		if( ! triggerEntered ){
          triggerEntered = true; 
            
		  ScreenMessages.showInstruction( this, true );

		  Debug.Log( ":TRIGGERS (+)triggerEnter" + " (" + this.GetType() + ") [" + myButton + "] {"+ ObjParentAndName +"}",this.gameObject); 
		  if (emoteOnTriggerEnter && !emoteOnTriggerEnterPlayed){

			Player.playEmoteSound(emoteOnTriggerEnter); 
			emoteOnTriggerEnterPlayed = true;
		  }
			return true;
		}return false;
	}//-------------------

	//************************************************
	public virtual bool triggerExit( ){ 
		if(triggerEntered){
			Debug.Log( ":TRIGGERS (-)triggerExit" + " (" 
                      + this.GetType() + ") {"+ ObjParentAndName +"}",this.gameObject);	

			  triggerEntered = false;
		      ((VirtualController)HandlePlayerInput.Current.VirtualController.GetComponent(typeof(VirtualController))).InspectButton.SwitchToInspectButton();
			deactivateTrigger();
		    return true;
		}return false;
	}//-------------------
		
	//************************************************	
	//This function should be overwritten by child classes
	//and will determine if a trigger can be actually
	//activated at this time
	public virtual void preActivateTrigger(){
	  if(needItemToActivate){ 
		if( Inventory.getInvItem( itemUsedToActivate, !leaveItemInInventory) ){
		  ///SHOw side message to be OPEN    
			ScreenMessages.showShortMessage( itemMsgWhenYesItem );
		  	if(itemSoundWhenYesItem){
			   audio.clip = itemSoundWhenYesItem; 
			   audio.Play();
			}

			doPlayInspectAnimation();
		    activateTrigger();
		} else{
		  	ScreenMessages.showShortMessage( itemMsgWhenNoItem );
			if(itemSoundWhenNoItem){
			  audio.clip = itemSoundWhenNoItem; 
			  audio.Play();
			}
			
			if (emoteOnTriggerActivate && !emoteOnTriggerActivatePlayed){
                Player.playEmoteSound(emoteOnTriggerActivate); 
                emoteOnTriggerActivatePlayed = true;
            }

			doPlayInspectAnimation(); 
		}
	  }else{
		doPlayInspectAnimation(); 
	  	activateTrigger();
	  }
	 }//-------------------

	//************************************************	
	//This function should be overwritten by child classes
	//to activate the current trigger
    public virtual void activateTrigger(){
		Debug.Log(
        ":TRIGGERS Activating trigger ...." + gameObject.transform.root.gameObject.name,this.gameObject );
	 
      if (emoteOnTriggerActivate && !emoteOnTriggerActivatePlayed){
        Player.playEmoteSound(emoteOnTriggerActivate); 
        emoteOnTriggerActivatePlayed = true;
      }

	  foreach(TriggerBasic t in disableTriggersWhenActivated ){
		 t.isActive = false; 
	  }
    }//-------------------

	//************************************************
	//This function should be overwritten by child classes
	//and will describe what does a trigger do when it is
	//de-activated. It don't need to always do something
	//meaningful. This is just Refresh the state of the trigger
	public virtual void deactivateTrigger(){
		triggerEntered = false;
		ScreenMessages.showInstruction( this, false );
		Debug.Log(":TRIGGERS trigger de-active"+myButton 
			+ " (" + this.GetType() + ") {" + ObjParentAndName + "}",this.gameObject );
		WW_ManageTriggersEvents.linkToInstance.unregisterActiveTrigger( this );
	}
	//-------------------

	//************************************************
	//This function will discriminate wich function
	//to start, in order to produce the inspect 
	//animation
	public virtual void doPlayInspectAnimation(){
		if( Player.activeForm != Player.FORM_HUMAN ){return;}

		if( this.playInspectAnimation ){
           if(objectBehindElena){ 
            Player.changeAnimation( "inspect_back_a", true, true );
            Player.activeAniSpriteAnimator.AnimationCompleted = 
              (sprAnimator, clip) => this.doFinishInspectAnimation();
            }else{

            Player.changeAnimation( "inspect_front_a", true, true );
            Player.activeAniSpriteAnimator.AnimationCompleted = 
              (sprAnimator, clip) => this.doFinishInspectAnimation();
            }
		}else{ 
          Debug.Log(
          ":TRIGGERS Chaging to idle from basic trigger..  {" + ObjParentAndName + "}",this.gameObject);
		  Player.changeAnimation( "Idle" );
		}
	}//-------------------

	//************************************************
	//This function is a callback to call back player.
	//because the animation its a two way deal that requires
	//a pair of .anim and than call back from.
	//In here, when the first routine ends, it triggers
	//this callaback, finishing the inspect routine with
	//the second part of the routine
	public virtual void doFinishInspectAnimation(){
		Player.animationHeldOffEnough();
        if(objectBehindElena) {
		 Player.changeAnimation("inspect_back_b", true, true );
}else {
		 Player.changeAnimation("inspect_front_b", true, true );
}
	}//-------------------

	//************************************************
	public virtual void destroy(){
		isActive = false;
		deactivateTrigger();
	}

	public virtual void OnDestroy(){
	}
 	//ONLY DEAL WITH ACTIONS
    public virtual void actionComplete(){
        Player.disableInputAndCollision( false );
    }
}//##END_CLASS^######
