/*
 * Collapses cave-in graphics when the player enters. The graphics start raised at startY. On a
 * successful enter the event is saved and the screen darkens. 0.7 seconds later the graphics drop
 * to endY with shake, sound and particles.
 */
using Boo.Lang;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Ch1_scr1_caveinTrigger : TriggerBasic
{
	public GameObject caveinGraphics;
	public ParticleSystem quakeFX;
	[HideInInspector]
	public float startY;
	[HideInInspector]
	public float endY;
	
	public Ch1_scr1_caveinTrigger() //Class constructor
	{
		startY = 2.029758f;
		endY = 0.9339666f;
	}

	public virtual void Start()
	{
		myButton = HandlePlayerInput.KEY_O;
		myButtonMsg = string.Empty;
		// The graphics are raised only while the trigger is active.
		if (isActive)
		{
			Vector3 graphicsPos = caveinGraphics.transform.localPosition;
			graphicsPos.y = startY;
			caveinGraphics.transform.localPosition = graphicsPos;
		}
	}

	public override bool triggerEnter()
	{
		if (base.triggerEnter())
		{
			GetComponent<SavedData>().dispatchEvent("done");
			MyCamera.darkenCamera(1, 0.2f, 0.7f, 1, 0);
			destroy();
			StartCoroutine_Auto(callTheRestAfterYield());
			return true;
		}
		else
		{
			return false;
		}
	}

	public virtual IEnumerator callTheRestAfterYield()
	{
		yield return new WaitForSeconds(0.7f);
		Vector3 graphicsPos = caveinGraphics.transform.localPosition;
		// The drop is about 1.096 units (2.029758 - 0.933967).
		graphicsPos.y = endY;
		caveinGraphics.transform.localPosition = graphicsPos;
		MyCamera.shakeCamera(0.03f, 2.5f, 0);
		audioSourceLink.Play();
		quakeFX.Play(true);
	}
}
