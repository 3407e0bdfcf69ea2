/*
 * Shows a pop-up with a used item's name and sprite. It attaches to the main camera, waits one
 * second, slides up to centerPos, holds for four seconds, slides back down and destroys itself.
 * Through crntItemPicShowing, a new pop-up sends the one already showing away. The hiding flag
 * turns every slide into a no-op after the first slideOut.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class itemUsedPrefab : MonoBehaviour
{
	public tk2dTextMesh itemName;
	public tk2dSprite itemSprite;

	[NonSerialized]
	public float centerPos = -1.7f;
	[NonSerialized]
	public float offscreenPos = -2.877533f;
	public float xPos;

	public tk2dFontData ChineseFont;
	public tk2dFontData NormalFont;

	public static itemUsedPrefab crntItemPicShowing;
	bool hiding=false;

	void Start () {

		bool isChineseLanguage = false;
		if(SavedSettings.Language != null && SavedSettings.Language.Equals("Chinese"))
		{
			itemName.font = ChineseFont;
			itemName.scale = new Vector3(1.5f , 1.5f , 1.5f );

			isChineseLanguage = true;
		}

		if(isChineseLanguage == false)
		{
			itemName.font = NormalFont;
			itemName.scale = new Vector3(1.6f, 2f, 1.7f);
		}

		transform.position = new Vector3(0,0,0);
		transform.parent = MyCamera.mainCam.transform;

		// On the OUYA platform the pop-up stops at -1.0 instead of -1.7.
		if(HandlePlayerInput.ACTIVE_PLATFORM == HandlePlayerInput.PLATFORM_OUYA)
			centerPos = -1.0f;

		transform.localPosition = new Vector3(xPos,offscreenPos,2.84f);
		StartCoroutine(animateItem());
	}
	
	void Update () {
		// Any running inventory panel tween sends the pop-up away.
		if(Inventory.isAnimating)
			slideOut ();
	}

	public IEnumerator  animateItem (){ 
		// A newer pop-up dismisses the one showing and takes the field, so the next one dismisses
		// it in turn.
		if(!itemUsedPrefab.crntItemPicShowing)
			itemUsedPrefab.crntItemPicShowing = this;
		else {
			itemUsedPrefab.crntItemPicShowing.slideOut();
			itemUsedPrefab.crntItemPicShowing = this;
		}

		yield return new WaitForSeconds(1.0f);
		slideIn ();
		yield return new WaitForSeconds(4.0f);
		slideOut ();
	}

	public virtual void slideIn () {
		if(hiding)
			return;

		Holoville.HOTween.HOTween.To(this.gameObject.transform ,1.0f,new Holoville.HOTween.TweenParms().Prop("localPosition",new Holoville.HOTween.Plugins.PlugVector3Y(this.centerPos,Holoville.HOTween.EaseType.EaseOutBack)));
	}
	
	public virtual void slideOut () {
		if(hiding)
			return;

		hiding=true;
		Holoville.HOTween.HOTween.To(this.gameObject.transform ,0.7f,new Holoville.HOTween.TweenParms().Prop("localPosition",new Holoville.HOTween.Plugins.PlugVector3Y(this.offscreenPos,Holoville.HOTween.EaseType.EaseOutBack)).OnComplete(destroyMe));
	}
	
	public virtual void destroyMe () {
		// The field is cleared only when it points at this pop-up.
		if(itemUsedPrefab.crntItemPicShowing == this)
			itemUsedPrefab.crntItemPicShowing=null;

		GameObject.Destroy(this.gameObject);
	}

}
