// Stand-in for the camera image-effect assets (radial blur, double vision, bloom) that the game's camera switches.
// Not the assets; small replacements written from the game's calls: components holding the settings the game sets
// and tweens. Nothing is rendered.
using UnityEngine;

public class RadialBlur : MonoBehaviour {
	public Vector2 center = new Vector2(0.5f, 0.5f);
	public float amount;
}

public class DoubleVision : MonoBehaviour {
	public float displaceX;
}

public class Bloom : MonoBehaviour { }
