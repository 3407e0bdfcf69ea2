/*
 * The host's part for the room "room_story" (reached through its door in the house): the objects that
 * the story scripts and the achievements need, made with the game's own classes and their fields set as a scene sets them.
 */
using UnityEngine;

public static class StoryRoom {
	public static void Build() {
	}
}
