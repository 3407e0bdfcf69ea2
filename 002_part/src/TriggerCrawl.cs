/*
 * Makes the player crawl inside its zone. triggerEnter caches the active form's box collider and
 * its original size. Update crouches the player once, shrinking the collider and switching to the
 * crouch form, then keeps the collider's center lowered while crouched. The crouch animation's
 * completion calls crouched to set crawl speed, and deactivateTrigger stands the player up and
 * restores the collider.
 */
using UnityEngine;
using Holoville.HOTween;

[System.Serializable]
public class TriggerCrawl : TriggerBasic {
	
	private bool isAnimating;
	private BoxCollider	boxCollider;
	private Vector3 origBoxColliderSize;
	private Tweener tweenSize;
	private Tweener tweenPosition;
	
	public AudioSource	intoCrawlPosition;
	public AudioSource	outoffCrawlPosition;
	
	// Use this for initialization
	public virtual void Start () {
		myButton = HandlePlayerInput.KEY_TRIGGER_NA;
		myButtonMsg = "";
	}
	
	public override bool triggerEnter(){
		if(base.triggerEnter()){
			
			//Gets the boxcolider
			if(!boxCollider){
				boxCollider = Player.activeFormObject.GetComponent(typeof(BoxCollider)) as BoxCollider;
				origBoxColliderSize = boxCollider.size;
			}

			return true;
		}
		return false;
	}
	
	public virtual void Update () {
		// Setting activeForm to crouch below makes this block run once per entry.
		if(triggerEntered && !isAnimating && Player.activeForm!=Player.FORM_CROUCH) {
			
			//Stop running
			Player.isRunning = false;
			
			//Start with animation
			isAnimating = true;
			
			//Change the sprite and activate animation event
			Player.changeAnimation("CrouchDown",true,true);
			Player.activeAniSpriteAnimator.AnimationCompleted = (sprite, clipId)=>crouched();
			
			//Play audio
			if(intoCrawlPosition.clip) intoCrawlPosition.Play();
			
			//Changes elana's box collider-------------------------------
			
			//Kill tweening
			if(tweenSize != null){
				tweenSize.Kill();
			}
			
			if(tweenPosition != null){
				tweenPosition.Kill();
			}
			
			boxCollider.size = new Vector3(1.12f,0.34f,0.96f);	/*crawl*/
			
			Player.activeForm = Player.FORM_CROUCH;
		}
		
		/*
		 * Addresses the offset issue. To avoid confusion this needs to happen
		 * while she is crawling ... not just after she crouches 
		 */
		if(triggerEntered && Player.activeForm==Player.FORM_CROUCH) {
			if(Player.activeAniSpriteAnimator.Sprite.scale.x > 0){
				boxCollider.center = new Vector3(0f,-0.34f,0f);
			}else{
				boxCollider.center = new Vector3(0f,-0.34f,0f);
			}
		}
	}
	
	//Once elena is crouching, change what she does
	public virtual void crouched () {
		isAnimating = false;
		Player.speed = Player.speed_crawl;
		Player.animationHeldOffEnough();
		Player.changeAnimation("Idle");
	}
	
	/// <summary>
	/// When elana gets up
	/// </summary>
	public override void deactivateTrigger () {
		base.deactivateTrigger();
		
		isAnimating = false;
		Player.activeForm = Player.FORM_HUMAN;
		Player.animationHeldOffEnough();
		Player.changeAnimation("CrouchUp",true,true);
		
		if(outoffCrawlPosition.clip) outoffCrawlPosition.Play();
		Player.speed = Player.speed_walk;
		
		//Restores the box colider
		if (boxCollider){
			boxCollider.center = Vector3.zero;
			boxCollider.size = origBoxColliderSize;
		}
	}
}
