// Stand-in for the Unity engine: Application (scene loading through the host) and Screen. Not the engine; a small replacement so the game's scripts run.
using System;

namespace UnityEngine {
	public static class Application {
		internal static string levelName = "";

		// The load happens at the end of the current frame (or the start of the next one).
		public static void LoadLevel(string name) { Host.pendingLoad = name; }
		public static void LoadLevel(int index) { LoadLevel(Host.SceneNames[index]); }
		public static string loadedLevelName { get { return levelName; } }
		public static int loadedLevel { get { return Host.SceneNames.IndexOf(levelName); } }
	}

	public static class Screen {
		public static int width = 1280, height = 720;
		public static bool fullScreen = true;
	}
}
