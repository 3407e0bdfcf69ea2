/*
 * When setAsOuyaDemo is set, performing the action does four things. It stops the linked scene
 * change, freezes the player, darkens the camera, and about one second later loads the Finish_game
 * scene.
 */
using UnityEngine;
 

[System.Serializable]
public class demo_or_not_action : WW_Game_Action {
	
	public TriggerChangeScene doorLink;
	public bool setAsOuyaDemo = false;

	float timer = 0;

 	
	public override void perform(){
        if(setAsOuyaDemo) {
		  demoDetected();	
        }
	}

    public virtual void demoDetected(){
      doorLink.completeStopForAction = true;
      Player.disableInputAndCollision(true); 
      MyCamera.darkenCamera(1,10,0.5f,0,0.5f);
      timer = 1;
    //Set a timer and then go!!!
    }

    public virtual void continueWithGame(){
    }

	// Update is called once per frame
	void Update () {
       // Zero or less means no countdown is running.
       if( timer <= 0 ){return;} //(TIMER RUNNING)
       timer -= Time.deltaTime;

       // Still counting while the timer is zero or above. Starting from 1, the load comes about
       // one second after demoDetected.
       if(timer >= 0){return;} //(TIMER FINISHED)
        timer = 0;
        loadNextScene();
	}


    public virtual void loadNextScene(){
      MyCamera.Current.savingText.SetActive(true);	
      Debug.Log(":GAME ***** Loading new scene...Finish_game");
      WW_TransitionScene.transitiningTo( "Finish_game", WW_TransitionScene.LOADING );
    }

}
