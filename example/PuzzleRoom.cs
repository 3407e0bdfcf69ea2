/*
 * The host's part for the room "room_puzzles" (reached through its door in the house): the objects that
 * the switch, closet, crawl, climb, stuck-door, fireplace and digging puzzles need, made with the game's own classes and their fields set as a scene sets them.
 */
using UnityEngine;

public static class PuzzleRoom {
	public static void Build() {
	}
}
