// Stand-in for the Light2D asset (2D lights). Not the asset; a small replacement written from the game's calls:
// a light component whose radius the game reads, sets and tweens. Nothing is lit.
using UnityEngine;

public class Light2D : MonoBehaviour {
	public float LightRadius = 1;
}
