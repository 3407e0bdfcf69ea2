// Stand-in for the Unity engine: PlayerPrefs, kept in memory. Not the engine; a small replacement so the game's scripts run.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>
		/// This does nothing: values live only in memory for this run, unlike Unity, which writes
		/// them to persistent storage.
		/// </summary>
		public static void Save() { }
	}
}
