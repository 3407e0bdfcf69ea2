/*
 * Fades a tk2d text mesh to transparent after a hold, then removes it from the short-message stack
 * and destroys its object.
 */
using System;
		
[Serializable]
public class FadeOutTextDestroy : UnityEngine.MonoBehaviour
{
	public float fadeTime;
	public float holdBeforeFade;
	public bool destroyOnfade = true;
		
	private float fadeStep;
	private float startTime;

	[UnityEngine.HideInInspector]
	public tk2dTextMesh propToFade;
	
	public virtual void Start()
	{
		// Fading starts holdBeforeFade seconds after Start; fadeStep is the alpha lost per second,
		// e.g. alpha 1 over fadeTime 0.7 gives about 1.43 per second.
		startTime = UnityEngine.Time.time + holdBeforeFade;
		propToFade = gameObject.GetComponent<tk2dTextMesh>();
		fadeStep = propToFade.color.a / fadeTime;
	}
	
	public virtual void Update()
	{
		if (UnityEngine.Time.time >= startTime)
		{
			float alpha = propToFade.color.a - UnityEngine.Time.deltaTime * fadeStep;
			UnityEngine.Color oldColor = propToFade.color;
			propToFade.color = new UnityEngine.Color(oldColor.r, oldColor.g,oldColor.b,alpha);
			propToFade.Commit();
			if (propToFade.color.a <= 0)
			{
				ScreenMessages.removeShortMessageFromStack(this.gameObject);
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}
}
