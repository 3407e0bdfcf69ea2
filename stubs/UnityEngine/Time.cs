// Stand-in for the Unity engine: Time and Debug. Not the engine; a small replacement so the game's scripts run.
using System;

namespace UnityEngine {
	public static class Time {
		internal static double now;
		public static float timeScale = 1;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return Host.FixedStep * timeScale; } }
	}

	// Each message is one line on the console.
	public static class Debug {
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
	}
}
