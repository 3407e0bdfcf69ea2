// Stand-in for the tk2d (2D Toolkit) asset: tk2dTextMesh and tk2dFontData. Not the asset; a small replacement
// written from the game's calls. No mesh is drawn: the text and its look are kept as set and read back.
using System;
using UnityEngine;

public class tk2dFontData : UnityEngine.Object { }

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = new Vector3(1, 1, 1);
	public tk2dFontData font;
	public float LineSpacing;
	public float Spacing;
	public int maxChars;

	// The asset rebuilds its mesh here; with nothing drawn there is nothing to rebuild.
	public void Commit() { }
}
