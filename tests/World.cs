// Test helper: a fresh engine world with the example host's scenes, typed keys and the log.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class World {
	public static StringWriter Log;

	// Ends the last test's scene (its OnDestroy handlers reset the scripts' statics), clears the
	// engine, saved values and achievements, then loads the named scene and runs one second.
	public static void Start(string scene) {
		Host.SceneBuilder = null;
		Host.LoadScene("");
		Host.Reset();
		PlayerPrefs.DeleteAll();
		SteamManager.Unlocked.Clear();
		SavedSettings.IsGamePaused = false;
		// The time of the last footstep is a static on the last test's clock, which restarts at 0.
		typeof(Player).GetField("nextStepTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
		Log = new StringWriter();
		Console.SetOut(Log);
		Program.Install();
		Host.LoadScene(scene);
		Host.Run(1);
	}

	// Boots as the game does and starts a new game in the menu (O) into the first playable scene.
	// The long-idle timer is static and outlives a scene: it starts as a fresh game starts it and
	// again on arrival, so a long idle (it blocks the form switch) cannot swallow a key.
	public static string Play() {
		Player.timeUntilIdle = 10;
		Player.timeUntilIdle_counter = 0;
		Start("Preload");
		Host.Run(0.5f);
		Press("O");
		Host.Run(10.9f);
		Player.timeUntilIdle_counter = 0;
		return Program.State();
	}

	// A new game, then the named scene loaded and run three seconds.
	public static void Enter(string scene) {
		Play();
		Application.LoadLevel(scene);
		Wait(3);
	}

	// Holds a key for the given seconds, lets it go and returns the visible state.
	public static string Press(string key, float seconds = 0.5f) {
		Input.SetKey(key, true);
		Host.Run(seconds);
		Input.SetKey(key, false);
		Host.Run(0.1f);
		return Program.State();
	}

	public static string Wait(float seconds) {
		Host.Run(seconds);
		return Program.State();
	}
}
