/*
 * Drives the amulet glow while the player is inside an active trigger. It shows the amulet, lights
 * the form button glow, and scales the amulet's alpha and sound volume by distance.
 * Player.crntGlowStrength is shared, so a trigger only updates when its value beats the current
 * one. In Chapter 4 the trigger disables itself on entry.
 */
using UnityEngine;
 
[System.Serializable]
public class TriggerAmulet : TriggerBasic {
	private tk2dSpriteAnimator amuletSpriteAni;
	public AudioClip[] amuletSoundClips;
	public bool isRedGlow = false;
	public AudioSource humanThroughGhostSnd;

	private float dist;
	private bool playedHumanThroughGhostSound = false;
	
	public virtual void Start () {
		float halfWidth = this.transform.localScale.x / 2; 
		float halfHeight = this.transform.localScale.y / 2; 
		float hypotenuse = Mathf.Sqrt( (halfWidth*halfWidth) + (halfHeight*halfHeight) );

		myButton = HandlePlayerInput.KEY_TRIGGER_NA;
		 myButtonMsg = ""; //No msg
		amuletSpriteAni = Player.elenaAmulet.GetComponent<tk2dSpriteAnimator>();

		// Red triggers use the second clip; others use the first.
		if(isRedGlow){
		  audioSourceLink.clip = amuletSoundClips[1];
		}else{
		  audioSourceLink.clip = amuletSoundClips[0];
		}
	}

	public virtual void LateUpdate(){
		if( triggerEntered && isActive ){
			((VirtualController)HandlePlayerInput.Current.VirtualController.GetComponent(typeof(VirtualController))).ChangeFormButton.ShowGlow(isRedGlow);
			
			showAmulet(true);
			dist = Vector2.Distance( this.transform.position, Player.activeFormObject.transform.position );
			
			// Take sensitivityRadius 0.5 (scale x of 1). A distance of 0.25 gives 0.85, clamped to
			// 0.8. A distance of 0.5 gives 0.35.
			float newAlpha = 1.35f - (dist / this.sensitivityRadius ); 
			if(newAlpha > 0.8f){	newAlpha = 0.8f;	}
 
			if( newAlpha > Player.crntGlowStrength ) {
			  Player.crntGlowStrength = newAlpha;	
	
			  if(isRedGlow){
		      	if( amuletSpriteAni.CurrentClip.name != "Animation_AmuletGlow_red"){
					amuletSpriteAni.Play("Animation_AmuletGlow_red");
				}
			  }else{
			  	if( amuletSpriteAni.CurrentClip.name != "Animation_AmuletGlow_blue"){
					amuletSpriteAni.Play("Animation_AmuletGlow_blue");
				}
			  }	
     	
				// Writes alpha into the shared material, which changes every renderer using it.
				Color c = Player.elenaAmulet.renderer.sharedMaterial.color;
				c.a = newAlpha;
				Player.elenaAmulet.renderer.sharedMaterial.color = c;
								
				if(!audioSourceLink.isPlaying){
				 	audioSourceLink.Play();
				}
				// Volume falls linearly with distance: 0.25 away inside a 0.5 radius gives 0.5.
				audioSourceLink.volume = ( 1 -(dist / this.sensitivityRadius) );
				// The pass-through sound plays once per entry, within 0.6 units, and only for
				// non-red amulets.
				if( dist <= 0.6f && 
        			playedHumanThroughGhostSound == false &&
                    isRedGlow == false) {
                  playedHumanThroughGhostSound = true;
					humanThroughGhostSnd.Play();
				}
			}
		}else if( Player.crntGlowStrength == 0 ){
			if( audioSourceLink.isPlaying ){
				audioSourceLink.Stop();
			}
			Color color = Player.elenaAmulet.renderer.sharedMaterial.color;
			color.a = 0;
			Player.elenaAmulet.renderer.sharedMaterial.color = color;
		}
	}//-------------------

	////////////////////////////////////////////////
	public virtual void showAmulet( bool show ){
		Player.elenaAmulet.SetActive( show );
	}
	
		
	////////////////////////////////////////////////
	public override bool triggerEnter( ){
     
     if( SavedData.getChapter( ) == "Chapter 4") {
        isActive = false;
       return false;
     } 
     else
	 if(  base.triggerEnter() ){
		((VirtualController)HandlePlayerInput.Current.VirtualController.GetComponent(typeof(VirtualController))).ChangeFormButton.ShowGlow(isRedGlow);
		showAmulet( true );
			return true;
		}
		return false;
	}//-------------------

	////////////////////////////////////////////////
	public override void deactivateTrigger( ){
		base.deactivateTrigger();
        // Lets the pass-through sound play again on the next entry.
        playedHumanThroughGhostSound = false;
		((VirtualController)HandlePlayerInput.Current.VirtualController.GetComponent(typeof(VirtualController))).ChangeFormButton.HideGlow(isRedGlow);
		if(Player.elenaAmulet){
			showAmulet( false );  
		}
	}//-------------------	

}
