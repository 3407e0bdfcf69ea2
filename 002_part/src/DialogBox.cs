/*
 * Shows a text box that slides down from above the camera view, fills it with text a page at a
 * time through fillTextBox, and slides back up when the reader advances past the end. Start picks
 * fonts by language, trims the stored text and attaches the tap handler after a delay. Update
 * advances on a key press or tap, at most once per 0.85 s. When the box closes, either a finish
 * trigger is told or the player gets back input and collision, and the object is destroyed after
 * the next-page sound.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

[System.Serializable]
public partial class DialogBox : MonoBehaviour
{
	[HideInInspector]
	public bool hasBeenRead;
	public tk2dTextMesh dialogName ;
	public tk2dSprite dialogThumb;
	public tk2dTextMesh dialogText;
	public tk2dTextMesh dialogText_More ;
	public TriggerDialogFinished onDialogFinished;
	[HideInInspector]
	public string dialogWholeText;

	public bool haveNeededItem;

	/// <summary>
	/// Local Y positions under the camera: 3.1 is the hidden start and end position, 1.65 the shown
	/// position.
	/// </summary>
	private float offScreenPosY = 3.1f;
	private float onScreenPosY = 1.65f;
	/// <summary>
	/// Time before which further presses are ignored; each accepted press sets it 0.85 s ahead.
	/// </summary>
	private float lastKeyPress;
	private int cursorPositionStart;
	private int cursorPositionEnd;
	private bool reachedEnd;

	private string importantMark = "[!IMPORTANT!]";
	private string nextPageMark = "{!}" ;
	
	public AudioSource dialogAudioPopup;
	public AudioSource dialogAudioNext;
	
	/// <summary>
	/// Set only when the slide-in tween completes and cleared on close.
	/// </summary>
	private bool isActive = false;
	
	public tk2dFontData ChineseFont;
	public tk2dFontData NormalFont;
	
	public virtual void Start () {
		
		bool isChinese = false;
	 	if(SavedSettings.Language != null && SavedSettings.Language.Equals("Chinese") ){
	 		dialogText.font = ChineseFont;
	 		dialogText.scale = new Vector3(1.2f, 1.2f, 1.2f);
	 		dialogText.LineSpacing = 0;
	 		dialogText.Spacing = 0;
	 		
	 		dialogName.font = ChineseFont;
	 		dialogName.scale = new Vector3(1.2f, 1.2f, 1.2f);
	 		
	 		dialogText_More.font = ChineseFont;
	 		dialogText_More.scale = new Vector3(1.2f, 1.2f, 1.2f);
	 		
	 		isChinese = true;
	 		dialogText.maxChars = 55;
	 	}
		if(!isChinese){
	 		dialogText.LineSpacing = -0.025f;
	 		dialogText.Spacing = 0.005f;
	 		dialogText.scale = new Vector3(1.3f, 1.3f, 1.3f);
	 		dialogText.font = NormalFont;
	 		dialogText_More.font = NormalFont;
	 		dialogText_More.scale = new Vector3(1.6f, 1.6f, 1.6f);
	 		dialogText.maxChars = 135;
	 		
	 		dialogName.font = NormalFont;
	 		dialogText_More.scale = new Vector3(2.0f, 2.5f, 2.0f);
	 	}
	 	dialogText.Commit();
	 	
		dialogAudioPopup.Play();
		
    	// Parenting to the camera makes the localPosition tweens relative to the view, so the box
    	// stays on screen as the camera moves.
    	this.transform.parent = MyCamera.mainCam.transform;
		this.transform.localPosition = new Vector3(0.05f, offScreenPosY, 0.7f);
		HOTween.To(gameObject.transform, 0.8f, new TweenParms().Prop("localPosition", new PlugVector3Y( onScreenPosY, EaseType.EaseLinear))
			.OnComplete(() => {
				isActive =  true;
			}));
	
		//if the dialog has been read before, keep only the part after the important mark
		if(hasBeenRead){
		    int importantMarkLocat = dialogWholeText.IndexOf(importantMark);
			// Text up to and including the mark is dropped, e.g. "Hi. [!IMPORTANT!]Go north"
			// becomes "... Go north"; with the mark at index 0 only the mark goes.
			if(importantMarkLocat > 0){
				dialogWholeText = dialogWholeText.Substring(importantMarkLocat + importantMark.Length );
				dialogWholeText = "... "+dialogWholeText;
				Debug.Log("new dialogWholeText:"+dialogWholeText);
			}else{
				dialogWholeText = dialogWholeText.Replace(importantMark, "" );
			}
		}else{
			//get rid of the important mark, we get it the first time too
			dialogWholeText = dialogWholeText.Replace(importantMark, "" );
		}
		
    	fillTextBox();
    	// The tap handler is attached only after 0.25 s, so a tap before then is not recorded.
    	VallarixScheduler.DoAfterGivenTime(0.25f, StartListeningTapEvent );
    	
    	(HandlePlayerInput.Current.VirtualController.GetComponent(typeof(VirtualController)) as VirtualController).MovementJoystick.Disable() ;
    	
	}

	private bool _isTouched = false;
	
    public virtual void StartListeningTapEvent ()	{
	    VallarixGestureManager.OnTap += OnTapEventHandler;
	}
	
    public virtual void OnTapEventHandler (int fingerId, Vector2 fingerPos)	{
	 	_isTouched = true ;
	}
	
	public virtual void Update() {
		
		// The key and a recorded tap count only once the slide-in has set isActive.
		if((HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_O || _isTouched) && isActive){
			if(lastKeyPress > Time.time) return; //too soon
			lastKeyPress = Time.time + 0.85f;
			dialogAudioNext.Play();
			_isTouched = false;
			// Clearing the shared button string consumes the press, so the next Update does not
			// read it again.
			HandlePlayerInput.CURRENT_BUTTON_DOWN = "";
			if(reachedEnd){//if we are at the end of the text, then close the dialog box.
				Debug.Log(":INGAMEUI Dialog finished.");
				isActive = false;
				HOTween.To(gameObject.transform, 0.6f, new TweenParms().Prop("localPosition", new PlugVector3Y( offScreenPosY, EaseType.EaseLinear))
				.OnComplete(() => {
					// A missing trigger compares as false, so the player regains input and
					// collision here only when no trigger is assigned.
					if(!onDialogFinished){//if there is no trigger then control is in player's hands
						Debug.Log(":INGAMEUI Get back control after dialog..");
						Player.disableInputAndCollision(false);
						Player.nextTriggTime = Time.time + Player.nextTriggTimePause;
					}
					
				}));
		
				// Detaching from the static tap event keeps it from calling into this box after it
				// is destroyed.
				VallarixGestureManager.OnTap -= OnTapEventHandler;
				(HandlePlayerInput.Current.VirtualController.GetComponent(typeof(VirtualController)) as VirtualController).MovementJoystick.Enable() ;
				
				if(onDialogFinished){
					onDialogFinished.dialogFinished() ;
					Player.nextTriggTime = Time.time + Player.nextTriggTimePause;
				}
				// Destruction waits for the next-page clip plus 0.5 s; with a clip of 0.1 s or
				// longer that covers the 0.6 s slide-out.
				Invoke("destroyDialog", dialogAudioNext.clip.length + 0.5f);
			}else{//if more text can be shown, then fill with new text
				fillTextBox();
				
			}
		}
		
	}
	
	/// <summary>
	/// Shows the next page of dialogWholeText and sets reachedEnd on the last one. A page ends at
	/// nextPageMark or, when that lies farther than dialogText.maxChars, at the last space that
	/// fits (at maxChars for text without spaces).
	/// </summary>
	public virtual void fillTextBox() {
		cursorPositionStart = cursorPositionEnd;
		int mark = dialogWholeText.IndexOf(nextPageMark, cursorPositionStart);
		reachedEnd = mark < 0;
		int end = reachedEnd ? dialogWholeText.Length : mark;
		cursorPositionEnd = reachedEnd ? end : mark + nextPageMark.Length;
		if(end - cursorPositionStart > dialogText.maxChars){
			int space = dialogWholeText.LastIndexOf(' ', cursorPositionStart + dialogText.maxChars, dialogText.maxChars);
			cursorPositionEnd = end = space > cursorPositionStart ? space + 1 : cursorPositionStart + dialogText.maxChars;
			reachedEnd = false;
		}
		dialogText.text = dialogWholeText.Substring(cursorPositionStart, end - cursorPositionStart).Trim();
		dialogText.Commit();
	}

	public virtual void destroyDialog() {
		Destroy(this.gameObject);
	}
	public virtual void Main () {}
}
