// Stand-in for the Steam achievements service (SteamManager, SteamStatsAndAchievements). Not the service and not
// rebuilt: a sign-in service cannot be had here. Written from the game's calls, it records each unlocked
// achievement id once in Unlocked and logs "Achievement unlocked: <id>".
using System.Collections.Generic;
using UnityEngine;

public static class SteamManager {
	public static List<string> Unlocked = new List<string>();

	public static void UnlockAchievement(string id) {
		if (Unlocked.Contains(id)) return;
		Unlocked.Add(id);
		Debug.Log("Achievement unlocked: " + id);
	}
}

public class SteamStatsAndAchievements {
	public enum Achievement_ID { ACH_FINISHCHAPTER1, ACH_MOVEABLE_WELL }
}
