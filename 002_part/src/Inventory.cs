/*
 * Keeps a static list of collected item slots and drives the sliding inventory panel that shows
 * them. Awake picks fonts by language, copies inspector references into static fields so the
 * static methods can reach them, records the open and closed panel heights and draws the slots.
 * While the panel is open and idle, Update moves the selection index crntIndex left or right.
 * redrawSlots then centres the slot row on that index and slides the large preview across.
 * addInvItem and getInvItem change the list, call dispatchEvent on Game_State_save and redraw.
 * makeVisible tweens the panel, and isAnimating blocks input and repeated calls until the tween's
 * completion callback clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Boo.Lang.Runtime;

[Serializable]
public class Inventory: MonoBehaviour
{

	/// <summary>
	/// The single live instance, set in Awake; the static methods reach savedDataObj, audio and the
	/// panel transform through it, so Awake must have run before they are called.
	/// </summary>
	public static Inventory gameObj;
	/// <summary>
	/// Ordered item list; the item at crntIndex is the selected one shown in the centre slot.
	/// </summary>
	public static List<InventorySlot> slotsAll;
	/// <summary>
	/// Each field ending in Editor is an inspector reference that Awake copies into its static
	/// twin.
	/// </summary>
	public tk2dTextMesh itemNameEditor;  
	public static tk2dTextMesh itemName;  

	public tk2dTextMesh itemDescriptionEditor; 
	public static tk2dTextMesh itemDescription;  

	public List<GameObject> slotsGraphicsEditor; 
	public static List<GameObject> slotsGraphics;  

	public GameObject itemUsedPrefabEditor; 
	public static GameObject itemUsedPrefab;  

	/// <summary>
	/// The large preview is parked at minus this value on the left and plus this value on the
	/// right; slides tween it between one of those positions and 0.
	/// </summary>
	static public float largeImageOffScreenX = 6.043362f; 

	public GameObject largeImageGameObjectEditor; 
	public static GameObject largeImageGameObject;  
	public static float largeImageCenterX;
	/// <summary>
	/// Holds the outgoing preview during a slide; deleteClone destroys it when its tween completes.
	/// </summary>
	public static GameObject largeImageCloneObject;  

	public tk2dSprite largeItemRepresentationEditor;  
	public static tk2dSprite largeItemRepresentation;

	public TriggerMessage closeInventoryMsgEditor; 
	public static TriggerMessage closeInventoryMsg; 

	/// <summary>
	/// Update keeps it within 0..Count-1 and redrawSlots clamps it; it stays 0 when the list is
	/// empty.
	/// </summary>
	static int crntIndex;

	public static bool isVisible;
	public static bool isAnimating;

	/// <summary>
	/// Update ignores input until Time.time passes this value, which is set to now + 0.45 s after
	/// each move.
	/// </summary>
	public static float lastKeyPress ;

	public static float positionClosed;
	public static float positionOpened;

	public Game_State_save savedDataObj;

	public tk2dFontData ChineseFont;
	public tk2dFontData NormalFont;

	void Awake()
	{
		bool isChineseLanguage = false;
		if(SavedSettings.Language != null && SavedSettings.Language.Equals("Chinese") == true)
		{
			isChineseLanguage = true;
			itemNameEditor.font = ChineseFont;
			itemDescriptionEditor.font = ChineseFont;
			itemNameEditor.scale = new Vector3((float)1.2, (float)1.2, (float)1.2);
			itemDescriptionEditor.scale = new Vector3((float)1.2, (float)1.2, (float)1.2);
		}

		if(isChineseLanguage == false)
		{
			itemNameEditor.scale = new Vector3((float)1.6, (float)2, (float)1.7);
			itemNameEditor.font = NormalFont;
			itemDescriptionEditor.scale = new Vector3((float)1.5, (float)1.5, (float)1.7);
			itemDescriptionEditor.font = NormalFont;
		}

		if(slotsAll==null)
		{
			slotsAll = new List<InventorySlot>();
			crntIndex = 0;
		}
		
		slotsGraphics = slotsGraphicsEditor;

		isVisible=false;
		isAnimating=false;
		
		// The position set in the scene is taken as open; the panel is then moved 0.65 world units
		// down, and that position, read back in local coordinates, becomes the closed height, so
		// the panel starts closed.
		Inventory.positionOpened = transform.localPosition.y; 
		Vector3 temp2 = transform.position;
		temp2.y = transform.position.y - 0.65f;
		transform.position = temp2;
		Inventory.positionClosed = transform.localPosition.y;

		Inventory.itemUsedPrefab = this.itemUsedPrefabEditor;

		Inventory.largeImageGameObject = this.largeImageGameObjectEditor;
		Inventory.largeItemRepresentation = this.largeItemRepresentationEditor;

		// Parks the preview off-screen on the left so the first opening tween can slide it in.
		Vector3 temp4 = Inventory.largeImageGameObject.transform.localPosition;
		temp4.x = -Inventory.largeImageOffScreenX;
		Inventory.largeImageGameObject.transform.localPosition = temp4;
		Inventory.largeImageGameObject.SetActive(true);

		Inventory.itemName = this.itemNameEditor;
		Inventory.itemDescription = this.itemDescriptionEditor;

		Inventory.closeInventoryMsg = this.closeInventoryMsgEditor;
		

		gameObj = this;
		// Replaces whatever the inspector held with the Game_State_save on this same object.
		savedDataObj = GetComponent<Game_State_save>();
		Inventory.redrawSlots();
	}

	// Update is called once per frame
	void Update () {
		if(isVisible==true && isAnimating==false)
		{

			// Blocks input during the 0.45 s delay after a move.
			if(lastKeyPress > Time.time)
				return;

			if(HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_Y)
			{ 
				// Clears the button so the same press is not handled again next frame.
				HandlePlayerInput.CURRENT_BUTTON_DOWN = string.Empty;
				makeVisible (false);
			}else if(HandlePlayerInput.FORCE_LEFT_HUMAN != 0 || HandlePlayerInput.FORCE_LEFT_GHOST != 0)
			{
				Debug.Log ("HandlePlayerInput.Current.FORCE_LEFT_HUMAN:" + HandlePlayerInput.FORCE_LEFT_HUMAN);
				Debug.Log ("HandlePlayerInput.Current.FORCE_LEFT_GHOST:" + HandlePlayerInput.FORCE_LEFT_GHOST);
				Debug.Log ("crntIndex:"+crntIndex);
				// At the first item a left press does nothing and sets no delay.
				if(crntIndex>0)
				{
					crntIndex--;
					Inventory.redrawSlots(-1);
					lastKeyPress = Time.time + 0.45f;
				}
			}
			else if(HandlePlayerInput.FORCE_RIGHT_HUMAN != 0 || HandlePlayerInput.FORCE_RIGHT_GHOST != 0)
			{
				Debug.Log ("HandlePlayerInput.Current.FORCE_RIGHT_HUMAN:" + HandlePlayerInput.FORCE_RIGHT_HUMAN);
				Debug.Log ("HandlePlayerInput.Current.FORCE_RIGHT_GHOST:" + HandlePlayerInput.FORCE_RIGHT_GHOST);
				Debug.Log ("crntIndex:"+crntIndex);
				Debug.Log ("slotsAll.Count():"+slotsAll.Count());
				// With 3 items, index 2 is the last, so a right press there does nothing.
				if(crntIndex < slotsAll.Count()-1)
				{
					crntIndex++;
					Inventory.redrawSlots(1);
					lastKeyPress = Time.time + 0.45f;
				}
			}
		}
	}

	public static void redrawSlots()
	{
		redrawSlots (0);
	}

		/// <summary>
		/// direct is -1 for a move left, 1 for a move right and 0 for a redraw without a slide.
		/// </summary>
		public static void redrawSlots(int direct)
		{
			Debug.Log (":INVENTORY Redraw slots:" + crntIndex + ", direct:" + direct + ", size"+ slotsAll.Count());
			// Clamps the index after removals: with 3 items and index 2, removing one leaves Count
			// 2, so the index becomes 1 and item 1 fills the texts and preview. If the list is
			// empty, the index stays 0 and the preview shows item_use_back.
			if(crntIndex > slotsAll.Count()-1) {
				if(crntIndex != 0) {
					crntIndex = slotsAll.Count()-1;

					var item = slotsAll[crntIndex];
					Inventory.itemDescription.text = ScreenMessages.getFormatedMessageWithColors(item.detailsTxt);
					Inventory.itemName.text = ScreenMessages.getFormatedMessageWithColors(item.itemName);
					Inventory.largeItemRepresentation.SetSprite (item.spriteBig);
				}
				else if(slotsAll.Count () == 0)
					Inventory.largeItemRepresentation.SetSprite ("item_use_back");
			}

			// Slides only when the panel is open, no panel tween is running and a direction was
			// given.
			if(Inventory.isVisible == true && Inventory.isAnimating==false && direct != 0)
			{
				if(Inventory.largeImageCloneObject)
					Debug.LogError("largeImageCloneObject already exists!");

				// The clone takes the preview's place at x = 0 and slides away, while the original
				// jumps to the opposite side and slides back in to 0.
				Inventory.largeImageCloneObject = (GameObject)Instantiate(Inventory.largeImageGameObject
		       , Inventory.largeImageGameObject.transform.position
		       , Inventory.largeImageGameObject.transform.rotation);
				Inventory.largeImageCloneObject.transform.parent = Inventory.largeImageGameObject.transform.parent;
				{
					Vector3 temp = Inventory.largeImageCloneObject.transform.localPosition; 
					temp.x = 0;
					Inventory.largeImageCloneObject.transform.localPosition = temp;
				}

				// Moving right: the original enters from +largeImageOffScreenX and the clone
				// leaves toward the negative side, both over 0.4 s with EaseOutQuint.
				if(direct == 1) { 
					{
						Vector3 temp = Inventory.largeImageGameObject.transform.localPosition; 
						temp.x = Inventory.largeImageOffScreenX;
						Inventory.largeImageGameObject.transform.localPosition = temp;
					}
					Holoville.HOTween.HOTween.To(Inventory.largeImageGameObject.transform ,0.4f,new Holoville.HOTween.TweenParms().Prop("localPosition",new Holoville.HOTween.Plugins.PlugVector3X((float)0,Holoville.HOTween.EaseType.EaseOutQuint)));

					Holoville.HOTween.HOTween.To(Inventory.largeImageCloneObject.transform ,0.4f,new Holoville.HOTween.TweenParms().Prop("localPosition",new Holoville.HOTween.Plugins.PlugVector3X(-Inventory.largeImageOffScreenX,Holoville.HOTween.EaseType.EaseOutQuint)).OnComplete(deleteClone));		
				}
				else if(direct == -1) { 
					{
						Vector3 temp = Inventory.largeImageGameObject.transform.localPosition; 
						temp.x = -Inventory.largeImageOffScreenX;
						Inventory.largeImageGameObject.transform.localPosition = temp;
					}
					Holoville.HOTween.HOTween.To(Inventory.largeImageGameObject.transform ,0.4f,new Holoville.HOTween.TweenParms().Prop("localPosition",new Holoville.HOTween.Plugins.PlugVector3X((float)0,Holoville.HOTween.EaseType.EaseOutQuint)));

					Holoville.HOTween.HOTween.To(Inventory.largeImageCloneObject.transform ,0.4f,new Holoville.HOTween.TweenParms().Prop("localPosition",new Holoville.HOTween.Plugins.PlugVector3X(Inventory.largeImageOffScreenX,Holoville.HOTween.EaseType.EaseOutQuint)).OnComplete(deleteClone));		
				}
			}

			// The texts are cleared first, so they stay empty when the panel is hidden or no item
			// sits in the centre slot.
			Inventory.itemName.text = string.Empty;
			Inventory.itemDescription.text = string.Empty;
			for(int i=0; i<Inventory.slotsGraphics.Count();i++) {
				// Slot i shows item crntIndex + i - 3, which puts the selected item in slot 3.
				// With crntIndex 0, slots 0-2 map to -3..-1 and are hidden, and slot 3 shows item
				// 0.
				var index = crntIndex + i - 3;
				if(index >= 0 && index < Inventory.slotsAll.Count() && Inventory.slotsAll[index]!=null ) {
					var actItm = Inventory.slotsAll[index];
					actItm.drawMe(Inventory.slotsGraphics[i]);
					Inventory.slotsGraphics[i].renderer.enabled = true;
					// Only the centre slot fills the name, details and preview, and only while the
					// panel is visible.
					if(i==3 && Inventory.isVisible==true) {
						Inventory.itemDescription.text = ScreenMessages.getFormatedMessageWithColors (actItm.detailsTxt);
						Inventory.itemName.text = ScreenMessages.getFormatedMessageWithColors (actItm.itemName);
						Inventory.largeItemRepresentation.SetSprite (actItm.spriteBig);
					}
				} else {
					Inventory.slotsGraphics[i].renderer.enabled = false;
				}
			}
			Inventory.itemDescription.Commit ();

		}

	/// <summary>
	/// Appends the item without checking for an existing id, selects it, notifies the save object
	/// and redraws.
	/// </summary>
	public static void addInvItem(string itemID)
	{
		Debug.Log (":INVENTORY addInvItem("+itemID+")");

		var newSlot = new InventorySlot(itemID);
		Inventory.slotsAll.Insert(Inventory.slotsAll.Count(), newSlot);
		Inventory.crntIndex = Inventory.slotsAll.Count()-1;
		
		var newItem = Inventory.slotsAll[crntIndex];
		Inventory.largeItemRepresentation.SetSprite (newItem.spriteBig);
		
		Inventory.gameObj.savedDataObj.dispatchEvent ();
		Inventory.redrawSlots ();
	}
	
	/// <summary>
	/// With both flags false, the matching item is removed and the pop-up is shown.
	/// </summary>
	public static bool getInvItem(string itemID)
	{
		return getInvItem (itemID, false, false);
	}
	
	/// <summary>
	/// swallow is forced to true, so no pop-up appears; infoOnly true only checks whether the item
	/// is present.
	/// </summary>
	public static bool getInvItem(string itemID, bool infoOnly)
	{
		return getInvItem (itemID, infoOnly, true);
	}
	
	/// <summary>
	/// Acts on the first slot whose id matches and returns true; if nothing matches, the list is
	/// untouched and the method returns false.
	/// </summary>
	public static bool getInvItem(string itemID, bool infoOnly, bool swallow)
	{
		Debug.Log (":INVENTORY getInvItem"+itemID+">"+infoOnly+">"+swallow);	
		// then in case it exists, delete it from inventory
		for(int i=0; i<Inventory.slotsAll.Count(); i++) {
			if(Inventory.slotsAll[i].slotID == itemID) {
				
				// Removal saves and redraws, and redrawSlots clamps crntIndex if the removed item
				// was last.
				if(!infoOnly) {
					Inventory.slotsAll.RemoveAt(i);
					
					Inventory.gameObj.savedDataObj.dispatchEvent ();
					Inventory.redrawSlots ();
				}
				
				// if we swallow, we dont need to display the floating icon
				if(swallow) { return true; }
				
				// The pop-up is spawned far away; its Start reparents it to the camera and
				// positions it.
				var itemUsedOBJ = Instantiate(itemUsedPrefab, new Vector3(-100,-100,-100), Quaternion.identity) as GameObject;
				
				var itemUsedOBJ2 = itemUsedOBJ.GetComponent<itemUsedPrefab>();
				// Keys and sprite names follow the same id pattern as InventorySlot.
				itemUsedOBJ2.itemName.text = ScreenMessages.getFormatedMessageWithColors("INV_ITEM_" + itemID + "_NAME");
				itemUsedOBJ2.itemName.Commit ();
				itemUsedOBJ2.itemSprite.SetSprite ("InvItem"+itemID + "_big");
				
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns early if the panel is already in the requested state or a panel tween is running;
	/// showInventory or hideInventory clears isAnimating when the tween ends.
	/// </summary>
	public static void makeVisible(bool flag)
	{
		Debug.Log (":INVENTORY:Making inventory visible.." + flag);
		if(flag==isVisible || isAnimating)
			return;

		isAnimating=true;

		ScreenMessages.showInstruction(closeInventoryMsg , flag);

		// Opening blocks player input and collision, plays the panel audio and tweens the panel up
		// over 0.7 s. The preview slides in from the left, and the virtual controller hides two
		// buttons and lights the inventory button.
		if(flag==true) {
			Player.disableInputAndCollision(true);
		
			Inventory.gameObj.audio.Play ();
				
			Holoville.HOTween.HOTween.To(Inventory.gameObj.transform ,0.7f,new Holoville.HOTween.TweenParms().Prop("localPosition",new Holoville.HOTween.Plugins.PlugVector3Y(Inventory.positionOpened,Holoville.HOTween.EaseType.EaseOutQuint)).OnComplete(showInventory));
			{
				Vector3 temp = Inventory.largeImageGameObject.transform.localPosition; 
				temp.x = -Inventory.largeImageOffScreenX;
				Inventory.largeImageGameObject.transform.localPosition = temp;
			}
			Holoville.HOTween.HOTween.To(Inventory.largeImageGameObject.transform ,0.7f,new Holoville.HOTween.TweenParms().Prop("localPosition",new Holoville.HOTween.Plugins.PlugVector3X(Inventory.largeImageCenterX,Holoville.HOTween.EaseType.EaseOutQuint)));

			((VirtualController)HandlePlayerInput.Current.VirtualController.GetComponent(typeof(VirtualController))).InventoryButton.ShowGlow();
			((VirtualController)HandlePlayerInput.Current.VirtualController.GetComponent(typeof(VirtualController))).InspectButton.gameObject.SetActive (false);
			((VirtualController)HandlePlayerInput.Current.VirtualController.GetComponent(typeof(VirtualController))).ChangeFormButton.gameObject.SetActive (false);
		}
		else {
			// Closing restores input, tweens down to the closed height over 0.4 s with EaseInSine
			// and slides the preview out to the right.
			Player.disableInputAndCollision(false);

			Holoville.HOTween.HOTween.To(Inventory.gameObj.transform ,0.4f,new Holoville.HOTween.TweenParms().Prop("localPosition",new Holoville.HOTween.Plugins.PlugVector3Y(Inventory.positionClosed,Holoville.HOTween.EaseType.EaseInSine)).OnComplete(hideInventory));
			Holoville.HOTween.HOTween.To(Inventory.largeImageGameObject.transform ,0.4f,new Holoville.HOTween.TweenParms().Prop("localPosition",new Holoville.HOTween.Plugins.PlugVector3X(Inventory.largeImageOffScreenX,Holoville.HOTween.EaseType.EaseInSine)));
			
			((VirtualController)HandlePlayerInput.Current.VirtualController.GetComponent(typeof(VirtualController))).InventoryButton.HideGlow();
			((VirtualController)HandlePlayerInput.Current.VirtualController.GetComponent(typeof(VirtualController))).InspectButton.gameObject.SetActive (true);
			((VirtualController)HandlePlayerInput.Current.VirtualController.GetComponent(typeof(VirtualController))).ChangeFormButton.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Resets every static, so the next Awake creates a new empty list. slotsGraphics is the same
	/// list object as slotsGraphicsEditor, so clearing it also empties the inspector list.
	/// </summary>
	void OnDestroy()
	{
		Debug.Log (":INVENTORY Cleaning scene...cleaning inventory");
		slotsAll.Clear ();
		slotsAll = null;
		
		slotsGraphics.Clear ();
		slotsGraphics = null;
		itemName =null;
		itemDescription = null;
		itemUsedPrefab=null;
		largeImageGameObject=null;
		largeItemRepresentation=null;
		largeImageCloneObject=null;
		gameObj = null;
		
		isVisible = false;
		isAnimating = false;
		lastKeyPress=0;
	}

	private static void deleteClone()
	{
		UnityEngine.Object.Destroy (largeImageCloneObject);
		largeImageCloneObject = null;
	}
	/// <summary>
	/// isVisible is set before the redraw so the name and details texts end up empty.
	/// </summary>
	private static void hideInventory()
	{
		isAnimating = false;
		Inventory.isVisible = false;
		Inventory.redrawSlots();
	}
	/// <summary>
	/// isVisible is set before the redraw so the centre item's name, details and preview are
	/// filled.
	/// </summary>
	private static void showInventory()
	{
		isAnimating = false;
		Inventory.isVisible = true;
		Inventory.redrawSlots();
	}
}
