// Stand-in for the Unity engine: Camera (orthographic, looking along +z) and Light. Not the engine; a small replacement so the game's scripts run.
using System;

namespace UnityEngine {
	// The screen is Screen.width x Screen.height pixels, (0,0) at the bottom left; it shows
	// orthographicSize world units above and below the camera's position.
	public class Camera : Behaviour {
		public int cullingMask = -1;
		public float orthographicSize = 5;

		public static Camera main {
			get {
				foreach (Component c in Host.components)
					if (c is Camera && c.Live && c.tag == "MainCamera") return (Camera)c;
				return null;
			}
		}

		float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 d = position - transform.position;
			return new Vector3(Screen.width / 2f + d.x * PixelsPerUnit, Screen.height / 2f + d.y * PixelsPerUnit, d.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) / PixelsPerUnit, c.y + (position.y - Screen.height / 2f) / PixelsPerUnit, c.z + position.z);
		}
	}

	public class Light : Behaviour {
		public float intensity = 1, range = 10;
		public Color color = Color.white;
	}
}
