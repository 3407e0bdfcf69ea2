/*
 * Keeps this sprite locked to a target transform every frame after animation has run, showing it
 * only while a marker object is active in the hierarchy, and keeping its own starting depth
 * instead of the target's.
 */
using UnityEngine;

[System.Serializable]
public class AmuletPosition : MonoBehaviour
{
	public GameObject amuletPositionObj;
	public Transform amuletTransform;
	private float defaultZ ;
	
	public AmuletPosition ()
	{
	}
	
	public virtual void  Awake ()
	{
		// Depth is recorded once at wake, so copying the target position later never changes this
		// sprite's draw depth.
		defaultZ = gameObject.transform.position.z;
	}
	
	public virtual void  LateUpdate ()
	{
		if (amuletPositionObj.activeInHierarchy) {
			renderer.enabled = true;
			positionAmulet ();
		} else {
			renderer.enabled = false;
		}
	}
	
	public virtual void  positionAmulet ()
	{
		tk2dSpriteAnimationClip curClip = Player.activeAniSpriteAnimator.CurrentClip;
		gameObject.transform.position = amuletTransform.position;
		//the amulet position shouldn't depend on the player animation position :S 
		Vector3 position = gameObject.transform.position;
		position.z = defaultZ;
		gameObject.transform.position = position;
		gameObject.transform.rotation = amuletTransform.rotation;
	}
	public virtual void Main () {}
}
