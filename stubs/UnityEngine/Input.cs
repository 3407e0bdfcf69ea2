// Stand-in for the Unity engine: Input, with the keys and mouse that the host program sets. Not the engine; a small replacement so the game's scripts run.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	// Keys are plain names ("left", "O", "ghost"...). A key is "down" in the first frame whose start
	// finds it held when the previous frame's start did not.
	public static class Input {
		static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();
		static HashSet<string> down = new HashSet<string>();
		static bool mouseHeld, mouseBefore, mouseDown;
		static Vector3 mouse;

		public static void SetKey(string name, bool held) { if (held) Input.held.Add(name); else Input.held.Remove(name); }
		public static void ClearKeys() { held.Clear(); heldBefore.Clear(); down.Clear(); }
		public static void SetMouse(Vector3 position, bool held) { mouse = position; mouseHeld = held; }

		internal static void BeginFrame() {
			down = new HashSet<string>(held); down.ExceptWith(heldBefore);
			heldBefore = new HashSet<string>(held);
			mouseDown = mouseHeld && !mouseBefore;
			mouseBefore = mouseHeld;
		}

		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool anyKeyDown { get { return down.Count > 0 || mouseDown; } }
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
	}
}
