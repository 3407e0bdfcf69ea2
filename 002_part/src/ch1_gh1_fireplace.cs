/*
 * Runs the secret fireplace passage in two stages. turnOffTheFire stops the fire loop, plays the
 * extinguish sound and the fire-off animation. When that animation completes, fireTurnedOff swaps
 * the lights and sets animate, and Update then slides the sprite away. When the slide ends,
 * openFirePlace hands control back, enables the basement door only while saved slot 156 is "NA",
 * hides the fireplace, toggles lights and triggers, and saves "done". On load, the save script
 * calls openFirePlace directly and skips both animations.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ch1_gh1_fireplace : MonoBehaviour {
    public tk2dClippedSprite mySprite;
    public TriggerChangeScene linkToBasementDoor;
    public GameObject linkToFireAnimation;
    public bool animate;
    /// <summary>
    /// Fraction of the sprite left visible by the clip rect; it starts at 0.5 and reaches 0 after 4
    /// seconds of animation.
    /// </summary>
    [System.NonSerialized]
    public float height = 0.5F;
    /// <summary>
    /// Local y captured in Start; the offsets in Update are measured from it.
    /// </summary>
    [System.NonSerialized]
    public float origY;
    //is the fireplace open - used for teleporting after loading to know where to set player
    public bool isOpen;
    public AudioSource secretDoorAudioSource;
    public AudioSource fireLoop;
	public AudioSource fireExtinguish;
    public TriggerLight triggerLightLink;
    public TriggerLight triggerLightLamp;
	public TriggerMessage pianoTriggMsg;
	public TriggerSoundArea soundArea;
	
    public virtual void Start() {
        this.mySprite = this.GetComponent<tk2dClippedSprite>();
        this.origY = this.transform.localPosition.y;
		this.fireLoop.Play();
    }
    
    public virtual void Update() {
        if(this.animate) {
			// Restarts the passage sound whenever it stops, so it keeps playing for the whole
			// slide.
			if(!this.secretDoorAudioSource.isPlaying) this.secretDoorAudioSource.Play();
            // At one eighth of a unit per second, the 0.5 starting height takes 4 seconds to reach
            // 0.
            this.height = this.height - (Time.deltaTime/8);
            this.mySprite.ClipRect = new Rect(0F, 0F, 1F, this.height);
            // Lifts the sprite as the clip shrinks. At height 0.25 it sits a quarter of its
            // untrimmed height above origY; at 0.5 it sits at origY.
            var newY = (this.origY + (this.mySprite.GetUntrimmedBounds().size.y * (0.5F - this.height)));
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, newY, this.transform.localPosition.z);
            // openFirePlace clears animate and deactivates this object, so it runs only once per
            // slide.
            if(this.height <= 0) this.openFirePlace();
        }
    }
    
    public virtual void openFirePlace() {
		this.fireLoop.Stop ();
		Player.disableInputAndCollision(false);
		this.isOpen = true;
		var saved = SavedData.getSavedValue(156);
		Debug.LogWarning("KEY:"+saved[0]);
		// Slot 156 is the value ch1_gh1_afterdigDialog_save checks; the basement door is enabled
		// only while that slot is still "NA".
		if(saved[0]=="NA") this.linkToBasementDoor.isActive = true;
        this.animate = false;
        this.gameObject.SetActive(false);
        this.linkToFireAnimation.SetActive(false);
		this.triggerLightLink.isActive = false;
		this.triggerLightLamp.isActive = true;
		this.pianoTriggMsg.isActive = false;
		this.soundArea.isActive = false;
		// The saved "done" lets ch1_gh1_fireplace_save call openFirePlace straight away on load.
		this.GetComponent<SavedData>().dispatchEvent("done");
    }
	
	public virtual void turnOffTheFire() {
		this.fireLoop.Stop ();
		fireExtinguish.Play();
		var fireAnimator = this.linkToFireAnimation.GetComponent<tk2dSpriteAnimator>();
		//apply new sprite
		fireAnimator.Play("Animation_guesthouse_fire_off");
		// Assigning the handler replaces any earlier completion callback on this animator; the
		// slide starts only once the fire-off clip ends.
		fireAnimator.AnimationCompleted = (sprite, clip) => fireTurnedOff();
	}
	
	public virtual void fireTurnedOff() {
		this.triggerLightLink.isActive = false;
		this.triggerLightLamp.isActive = true;
		this.linkToFireAnimation.SetActive(false);
        this.animate = true;
	}
}
