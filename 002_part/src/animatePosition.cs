/*
 * Moves its object by moveRelative over timeToAnimate seconds at constant speed, then snaps to the
 * exact end position and removes itself; several can run on one object and their moves add up.
 */
using System;

[Serializable]
public class animatePosition : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector3 moveRelative;
	public float timeToAnimate;
	/// <summary>
	/// Overwritten in Start with the position at that moment, so any inspector value is ignored.
	/// </summary>
	public UnityEngine.Vector3 startPosition;
	
	private float endAniTime;
	
	private float speedPerSecX;
	private float speedPerSecY;
	private float speedPerSecZ;
		
	
	public virtual void Start()
	{
		endAniTime = UnityEngine.Time.time + timeToAnimate;
		startPosition = transform.position;
		// Speed per axis; e.g. y -0.2 over 0.2 seconds gives -1 unit per second, about -0.017 per
		// frame at 60 frames per second.
		speedPerSecX = moveRelative.x / timeToAnimate;
		speedPerSecY = moveRelative.y / timeToAnimate;
		speedPerSecZ = moveRelative.z / timeToAnimate;
	}

	public virtual void Update()
	{
		float newX = transform.position.x + speedPerSecX * UnityEngine.Time.deltaTime;
		transform.position = new UnityEngine.Vector3(newX
			                                             , transform.position.y
			                                             ,transform.position.z);
		
		float newY = transform.position.y + speedPerSecY * UnityEngine.Time.deltaTime;
		transform.position = new UnityEngine.Vector3(transform.position.x
			                                             , newY
			                                             ,transform.position.z);
		
		float newZ = transform.position.z + speedPerSecZ * UnityEngine.Time.deltaTime;
		transform.position = new UnityEngine.Vector3(transform.position.x
			                                             , transform.position.y
			                                             ,newZ);
		// Frame steps do not land exactly on the end, so once time passes endAniTime each moved
		// axis is set to startPosition plus moveRelative.
		if (UnityEngine.Time.time > endAniTime)
		{
			// Axes with no movement are left alone, so another animation running on those axes is
			// not overwritten.
			if (moveRelative.x != 0)
			{
				float endX = startPosition.x + moveRelative.x;
				transform.position = new UnityEngine.Vector3(endX
				                                             , transform.position.y
				                                             ,transform.position.z);
			}
			if (moveRelative.y != 0)
			{
				float endY = startPosition.y + moveRelative.y;
				transform.position = new UnityEngine.Vector3(transform.position.x
				                                             , endY
				                                             ,transform.position.z);
			}
			if (moveRelative.z != 0)
			{
				float endZ = startPosition.z + moveRelative.z;
				transform.position = new UnityEngine.Vector3(transform.position.x
				                                             , transform.position.y
				                                             ,endZ);
			}
			UnityEngine.Object.Destroy(this);
		}
	}
}
