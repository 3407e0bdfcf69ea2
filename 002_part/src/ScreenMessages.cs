/*
 * Shows key prompts and short stacked notices through static methods, so triggers and other
 * scripts can call them without holding a reference. Awake copies inspector references into static
 * fields, picks fonts and scale by language and hides every key prompt; OnDestroy clears those
 * statics again. showInstruction shows or hides a key prompt for a trigger. showShortMessage
 * spawns a fading text object, records it in shortMessageStack and shifts every stacked message,
 * and FadeOutTextDestroy removes each one from the stack once it has faded out.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public partial class ScreenMessages : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Inspector array copied into the static keyOptions in Awake; each entry's keyVal is matched
	/// against a trigger's button.
	/// </summary>
	public KeyPressInfo[] keyOptionsEditor;
	[NonSerialized]
	public static KeyPressInfo[] keyOptions;

	public UnityEngine.GameObject screenMessagesPrefabEditor;
	[NonSerialized]
	public static UnityEngine.GameObject screenMessagesPrefab;
	
	public UnityEngine.GameObject infoMsgPrefabEditor;
	[NonSerialized]
	public static UnityEngine.GameObject infoMsgPrefab;
	
	public UnityEngine.GameObject infoMsgObjectPositionEditor; 
	[NonSerialized]
	public static UnityEngine.GameObject infoMsgObjectPosition;

	public tk2dFontData ChineseFont;
	public tk2dFontData NormalFont;

	private tk2dTextMesh infoMsgText;
	public tk2dTextMesh infoOText;
	public tk2dTextMesh infoUText;
	public tk2dTextMesh infoYText;
	
	/// <summary>
	/// Newest message sits at index 0; the list holds the spawned text objects so duplicates can be
	/// rejected and all of them shifted together.
	/// </summary>
	[NonSerialized]
	public static List<UnityEngine.GameObject> shortMessageStack = new List<UnityEngine.GameObject>();

	[NonSerialized]
	public static string separator = "[|x|]";
		
	[NonSerialized]
	public static string defaultGradientColor = "^0";
	
	[NonSerialized]
	public static string markStartText = "[b]";
	
	[NonSerialized]
	public static string markEndText = "[/b]";
		
	[NonSerialized]
	public static string markGradientColor = "^1";
	
	[NonSerialized]
	public static string markPCControlsColor = "^2";
	
	[NonSerialized]
	public static string markOUYA_O = "^3";
	
	[NonSerialized]
	public static string markOUYA_U = "^4";

	[NonSerialized]
	public static string markOUYA_Y = "^5";
	
	[NonSerialized]
	public static string markOUYA_A = "^6";

	[NonSerialized]
	public static string markStartControlsText = "[c]";
	
	[NonSerialized]
	public static string markEndControlsText = "[/c]";
																	
	[NonSerialized]
	public static string markControlsGradientColor = "^2";

	[NonSerialized]
	private static string SHIELD_KEY_O = "A";
	[NonSerialized]
	private static string SHIELD_KEY_U = "X";
	[NonSerialized]
	private static string SHIELD_KEY_Y = "Y";
	[NonSerialized]
	private static string SHIELD_KEY_A = "B";
	
																													
	/// <summary>
	/// Default text scale is 1.16 by 1.4 by 1; Chinese switches every mesh to the Chinese font at a
	/// uniform 1.2.
	/// </summary>
	public virtual void Awake()
	{
		infoMsgText = infoMsgObjectPositionEditor.GetComponent<tk2dTextMesh>();
		infoMsgText.scale = new UnityEngine.Vector3(1.16f,1.4f,1.0f);
		infoMsgText.font = NormalFont;
		
		infoOText.scale = new UnityEngine.Vector3(1.16f,1.4f,1.0f);
		infoOText.font = NormalFont;
		infoUText.scale = new UnityEngine.Vector3(1.16f,1.4f,1.0f);
		infoUText.font = NormalFont;
		infoYText.scale = new UnityEngine.Vector3(1.16f,1.4f,1.0f);
		infoYText.font = NormalFont;
		
		if((SavedSettings.Language != null)
			&& SavedSettings.Language.Equals("Chinese"))
		{
			infoMsgText.font = ChineseFont;
			infoOText.font = ChineseFont;
			infoUText.font = ChineseFont;
			infoYText.font = ChineseFont;
			float chineseScale = 1.2f;
			infoMsgText.scale = new UnityEngine.Vector3(chineseScale,chineseScale,chineseScale);
			infoOText.scale = new UnityEngine.Vector3(chineseScale,chineseScale,chineseScale);
			infoUText.scale = new UnityEngine.Vector3(chineseScale,chineseScale,chineseScale);
			infoYText.scale = new UnityEngine.Vector3(chineseScale,chineseScale,chineseScale);
		}
		
		keyOptions = keyOptionsEditor;
				
		// hide all keys
		for (int i = 0; i < keyOptions.Count(); i++)
			keyOptions[i].gameObject.renderer.enabled = false;

		screenMessagesPrefab = screenMessagesPrefabEditor;
		infoMsgPrefab = infoMsgPrefabEditor;
		infoMsgObjectPosition = infoMsgObjectPositionEditor;
		// A fresh list drops objects left over from an earlier instance.
		shortMessageStack = new List<UnityEngine.GameObject>();
	}
	
	public static void showInstruction(TriggerBasic trgr, bool flag)
	{
		// keyOptions is null before Awake and after OnDestroy, so calls made then do nothing.
		if (keyOptions == null)
			return;
		for (int i = 0; i < keyOptions.Count(); i++)
		{	//ignoring the trigger and control parts, using only key string value
			// A trigger-up or trigger-down button matches any entry, so the first entry in
			// keyOptions is used for it.
			if (keyOptions[i].keyVal == trgr.myButton
				|| trgr.myButton == HandlePlayerInput.KEY_TRIGGER_UP
				||trgr.myButton == HandlePlayerInput.KEY_TRIGGER_DOWN)
			{
				tk2dTextMesh keyOTxtMesh = (tk2dTextMesh)keyOptions[i].GetComponent<tk2dTextMesh>();

				if (flag)
				{
					keyOptions[i].activeTriggerId = trgr.myTriggerId;
					keyOTxtMesh.text = ScreenMessages.getFormatedMessageWithColors(trgr.myButtonMsg);
					keyOptions[i].gameObject.renderer.enabled = true;
					keyOTxtMesh.Commit();
				}
				else
				{
					// Hides only if this trigger is the one that last showed the prompt, so
					// leaving one trigger does not hide a prompt another trigger has just shown.
					if (keyOptions[i].activeTriggerId == trgr.myTriggerId)
						keyOptions[i].gameObject.renderer.enabled = false;
				}
				
				break;
			}
			else
			{
				// Only a miss on the last entry logs the warning, which means no entry matched; an
				// empty array logs nothing.
				if (i == keyOptions.Count() - 1)
					UnityEngine.Debug.LogWarning("[ScreenMessage] Looks like undefined button! '" + trgr.myButton + "', msg: '" + trgr.myButtonMsg + "'", trgr.gameObject);
			}
		}
	}

	public static bool showShortMessage(string msg)
	{
		return showShortMessage(msg, String.Empty);
	}
	
	public static bool showShortMessage(string msg, string btn)
	{
		
		
		if (msg == String.Empty) 
		{
			UnityEngine.Debug.Log("showing blank msg");
			return false;
		}
		
		// The duplicate check compares the formatted text, since that is what the stacked meshes
		// hold.
		msg = getFormatedMessageWithColors(msg, btn);
		
		for (int i = 0; i < shortMessageStack.Count(); i++)
		{
			string textAlreadyShown = ((tk2dTextMesh)shortMessageStack[i].GetComponent<tk2dTextMesh>()).text;
			if (textAlreadyShown == msg)
				return false;
		}
		UnityEngine.GameObject textMsg = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(infoMsgPrefab,
		                                                                                        infoMsgObjectPosition.transform.position, 
		                                                                      					infoMsgObjectPosition.transform.rotation) as UnityEngine.GameObject;
		textMsg.transform.parent = screenMessagesPrefab.transform;
		tk2dTextMesh textMshInstance = (tk2dTextMesh)textMsg.GetComponent<tk2dTextMesh>();
									
		textMshInstance.text = msg;
		textMshInstance.Commit();
		
		FadeOutTextDestroy fadeOut = textMsg.AddComponent<FadeOutTextDestroy>();
		// Each notice stays fully visible for 2 seconds, then fades over 0.7 seconds.
		fadeOut.fadeTime = 0.7f;
		fadeOut.holdBeforeFade = 2;
			
		shortMessageStack.Insert(0, textMsg);
		// Every message, new and old, gets a new animatePosition that moves it by -0.2 on y over
		// 0.2 seconds, so each older notice ends one step further from the spawn point.
		for (int i = 0; i < shortMessageStack.Count(); i++)
		{
			animatePosition moveUp = (animatePosition)shortMessageStack[i].AddComponent<animatePosition>();
			
			moveUp.timeToAnimate = 0.2f;
			moveUp.moveRelative = new UnityEngine.Vector3(0, -0.2f, 0);
		}

		return true;
	}
	
	public static void removeShortMessageFromStack(UnityEngine.GameObject msgObj)
	{	
		// Also drops entries whose objects were already destroyed, since those compare equal to
		// null in Unity.
		for (int i = shortMessageStack.Count() - 1; i >= 0; i--)
		{
			if ((shortMessageStack[i] == null)
				|| (shortMessageStack[i] == msgObj)
			)
				shortMessageStack.RemoveAt(i);
		}
	}
	
	public static string getFormatedMessageWithColors(string msg)
	{
		return getFormatedMessageWithColors(msg, String.Empty);
	}

	/// <summary>
	/// Translates msg and puts the coloured button name where the separator stands; [b] and [c]
	/// spans get their colours and their ends the default colour.
	/// </summary>
	public static string getFormatedMessageWithColors(string msg, string btn)
	{
		string btnColor = markPCControlsColor;
		if (HandlePlayerInput.ACTIVE_PLATFORM == HandlePlayerInput.PLATFORM_OUYA)
		{
			if (btn == HandlePlayerInput.KEY_O) btnColor = markOUYA_O;
			else if (btn == HandlePlayerInput.KEY_U) btnColor = markOUYA_U;
			else if (btn == HandlePlayerInput.KEY_Y) btnColor = markOUYA_Y;
			else if (btn == HandlePlayerInput.KEY_A) btnColor = markOUYA_A;
		}
		string button = (btn == String.Empty) ? String.Empty : btnColor + btn + defaultGradientColor;
		return GameLocalizer.GetText(msg).Replace(separator, button)
			.Replace(markStartText, markGradientColor).Replace(markEndText, defaultGradientColor)
			.Replace(markStartControlsText, markControlsGradientColor).Replace(markEndControlsText, defaultGradientColor);
	}
	
	
		
	
	public static string SwapAndroid_NOT_OUYA(string btn, char val)
	{
		System.Text.StringBuilder swaper = new System.Text.StringBuilder(btn);
		
		return swaper.ToString();
	}
	
	public virtual void OnDestroy()
	{
		// Clearing the statics lets showInstruction see a null keyOptions and stop once this
		// object is gone.
		keyOptions = null;
		screenMessagesPrefab = null;
		infoMsgPrefab = null;
		infoMsgObjectPosition = null;
		shortMessageStack = null;
	}
}
