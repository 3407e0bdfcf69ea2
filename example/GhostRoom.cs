/*
 * The host's part for the room "room_ghost" (reached through its door in the house): the objects that
 * possession, the amulet and the ambient scripts need, made with the game's own classes and their fields set as a scene sets them.
 */
using UnityEngine;

public static class GhostRoom {
	public static void Build() {
	}
}
