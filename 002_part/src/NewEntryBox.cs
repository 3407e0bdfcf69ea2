/*
 * Pops up a banner from below the camera view announcing a new diary or note entry, with a line
 * naming the button that opens it. It closes itself after five seconds, or earlier on its button
 * or on a tap that hits its own collider. The early close also opens the matching pause screen
 * through the level loader. typeOfEntry must be set before Start runs.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

[System.Serializable]
public class NewEntryBox : MonoBehaviour 
{
	/// <summary>
	/// Passed into the message text and compared against the shared pressed-button string in
	/// Update.
	/// </summary>
	private string myButton = HandlePlayerInput.KEY_A;
	private string diaryTextID = "MENU_NEW_DIARY_ENTRY";
	private string journalTextID = "MENU_NEW_NOTE_ENTRY";
	[HideInInspector]
	public string typeOfEntry = "";
	/// <summary>
	/// Local Y under the camera: about -2.77 is hidden below the view, about -0.97 is shown.
	/// </summary>
	private float offScreenPosY = -2.76533f ;
	private float onScreenPosY = -0.9657183f ;
	
	public tk2dTextMesh entryMesh ;
	public tk2dTextMesh actionMesh ;
	private bool isActive = false;
	private bool _isTouched;
	private float timeToRead = 5 ; //5 seconds to show the diary
	
	public tk2dFontData ChineseFont;
	public tk2dFontData NormalFont;
	
	public static string ENTRY_DIARY = "DIARY";
	public static string ENTRY_NOTE = "NOTE";
	
	public virtual void Start () {
		if(SavedSettings.Language != null && SavedSettings.Language.Equals("Chinese") ){
	 		entryMesh.font = ChineseFont;
	 		actionMesh.font = ChineseFont;
	 		entryMesh.scale = new Vector3(1.2f, 1.2f, 1.2f);
	 		actionMesh.scale = new Vector3(1.2f, 1.2f, 1.2f);
		 }else{
	 		entryMesh.scale = new Vector3(1.3f, 1.3f, 1.3f);
	 		entryMesh.font = NormalFont;
	 		actionMesh.scale = new Vector3(1.3f, 1.3f, 1.3f);
	 		actionMesh.font = NormalFont;
	 	}
		
		if(typeOfEntry == ENTRY_DIARY){
			entryMesh.text = ScreenMessages.getFormatedMessageWithColors(diaryTextID) ;
			actionMesh.text = ScreenMessages.getFormatedMessageWithColors(diaryTextID + "_READ", myButton);
		}else if(typeOfEntry == ENTRY_NOTE){
			entryMesh.text = ScreenMessages.getFormatedMessageWithColors(journalTextID, myButton) ;
			actionMesh.text = ScreenMessages.getFormatedMessageWithColors(journalTextID + "_READ", myButton);
		}else{
			Debug.LogError("Type of Entry Not Assigned!" + typeOfEntry);
		}
		entryMesh.Commit();
		actionMesh.Commit();
		
		audio.Play();
		
    	this.transform.parent = MyCamera.mainCam.transform;
		this.transform.localPosition = new Vector3(0.05f, offScreenPosY, 0.7f);
		HOTween.To(this.gameObject.transform, 0.7f, new TweenParms().Prop("localPosition", new PlugVector3Y( onScreenPosY, EaseType.EaseLinear))
		.OnComplete(() => {
			isActive =  true;
		}));
		
		_isTouched = false;
		
	    VallarixGestureManager.OnTap += OnTapEventHandler;
	}
	
	public virtual void OnTapEventHandler (int fingerId, Vector2 fingerPos) {
	    // The screen point is converted at zero depth and moved one unit back, and RaycastAll
	    // along +Z then lists every collider under the finger.
	    Vector3 position = MyCamera.mainCam.ScreenToWorldPoint(fingerPos) - Vector3.forward ;
        RaycastHit[] hits = Physics.RaycastAll(position, Vector3.forward);
     
   		RaycastHit hit ;
        // loop over all the objects we hit
        for (int i = 0; i < hits.Length; ++i) {
         	hit = hits[i];
            if (hit.transform == this.transform) {
	   			// Detaching on the first hit keeps a later tap from setting _isTouched again.
	   			VallarixGestureManager.OnTap -= OnTapEventHandler;
	 			_isTouched = true;
	 			break;
            }
        }
    }

	public virtual void Update() {
		// The countdown starts with Start and includes the 0.7 s slide-in, but only closes the box
		// once isActive is set.
		timeToRead -= Time.deltaTime;
		// A timeout close does not open any pause screen.
		if(timeToRead <= 0 && isActive ){
			closeBox();
			return ;
		}
		
		// A tap and the button count only once the slide-in has set isActive.
		if( (_isTouched || HandlePlayerInput.CURRENT_BUTTON_DOWN == myButton) && isActive) {
		    closeBox();
 			_isTouched = false;
			audio.Play();
			// Without a level loader the box only closes; any type other than diary opens the
			// notes screen.
			if(LevelLoader.Current){
				Debug.Log(":INAGAMEUI Opening the screen now!");
				if(typeOfEntry == ENTRY_DIARY) LevelLoader.Current.OpenPauseDiary();
				else LevelLoader.Current.OpenPauseNotes();
			}
			HandlePlayerInput.CURRENT_BUTTON_DOWN = "";
		} 
	}
	
	public virtual void closeBox(){
		Debug.Log(":INGAMEUI Closing note box..");
		isActive = false;
		HOTween.To(this.gameObject.transform, 0.7f, new TweenParms().Prop("localPosition", new PlugVector3Y( offScreenPosY, EaseType.EaseLinear)));
		VallarixGestureManager.OnTap -= OnTapEventHandler;
		// Destruction is delayed by the clip length plus 0.5 s; the sound restarted in Update
		// right after closeBox plays out within that time.
		Invoke("destroyDialog", audio.clip.length + 0.5f);
	}
	
	public virtual void destroyDialog() {
		Destroy(this.gameObject);
	}
	
	// A box destroyed before it closes (by a scene change) leaves the static tap event too.
	public virtual void OnDestroy() {
		VallarixGestureManager.OnTap -= OnTapEventHandler;
	}
		
	public virtual void Main () {}
}
