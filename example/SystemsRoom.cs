/*
 * The host's part for the room "room_systems" (reached through its door in the house): the objects that
 * music changes, the pause and menu screens and the death path need, made with the game's own classes and their fields set as a scene sets them.
 */
using UnityEngine;

public static class SystemsRoom {
	public static void Build() {
	}
}
