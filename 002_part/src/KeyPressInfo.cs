/*
 * Tags a prompt object with its key and the showing trigger's id.
 */
using System;
		
[Serializable]
public class KeyPressInfo : UnityEngine.MonoBehaviour
{
	public string keyVal;

	[UnityEngine.HideInInspector]
	public int activeTriggerId;
}
