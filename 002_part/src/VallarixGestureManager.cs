/*
 * Raises OnTap with the finger id and screen position when the screen is tapped (mouse button 0
 * pressed), checked by a hidden runner made when the first listener subscribes.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class VallarixGestureManager : MonoBehaviour {
	public delegate void TapHandler(int fingerId, Vector2 fingerPos);
	private static TapHandler onTap;
	private static VallarixGestureManager runner;

	public static event TapHandler OnTap {
		add {
			if (!runner) {
				GameObject go = new GameObject("VallarixGestureManager");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<VallarixGestureManager>();
			}
			onTap += value;
		}
		remove { onTap -= value; }
	}

	public virtual void Update() {
		if (onTap != null && Input.GetMouseButtonDown(0)) onTap(0, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
	}
}
