/*
 * The depth (z) of each kind of object in a scene; the camera looks along +z, so a smaller z is
 * drawn in front. The ghost floats in front of the body.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WW_ZOrder {
	public enum Z { Player, GhostFormPlayer }

	public static float getZ(Z which) {
		if (which == Z.GhostFormPlayer) return -0.5f;
		return 0;
	}
}
