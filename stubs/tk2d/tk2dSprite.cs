// Stand-in for the tk2d (2D Toolkit) asset: tk2dBaseSprite, tk2dSprite, tk2dAnimatedSprite, tk2dClippedSprite and
// tk2dSpriteDefinition. Not the asset; a small replacement written from the game's calls. There is no art: a sprite
// is the name of what it shows, its scale and colour; its untrimmed bounds are one unit square times its scale.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteDefinition {
	public string name = "";
}

public class tk2dBaseSprite : MonoBehaviour {
	public Vector3 scale = new Vector3(1, 1, 1);
	public Color color = Color.white;
	tk2dSpriteDefinition current = new tk2dSpriteDefinition();

	// Any name is taken: the sprite collection is missing, so the name is the whole definition.
	public void SetSprite(string spriteName) {
		current = new tk2dSpriteDefinition { name = spriteName };
	}

	public tk2dSpriteDefinition GetCurrentSpriteDef() { return current; }

	public Bounds GetUntrimmedBounds() {
		return new Bounds(Vector3.zero, new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), 0));
	}
}

public class tk2dSprite : tk2dBaseSprite { }

// The older animated sprite: SetFrame shows that frame of its clip (anim.clips[clipId]) when it has one.
public class tk2dAnimatedSprite : tk2dSprite {
	public tk2dSpriteAnimation anim;
	public int clipId;
	public int CurrentFrame { get; private set; }

	public void SetFrame(int frame) {
		CurrentFrame = frame;
		if (anim != null && clipId < anim.clips.Length && anim.clips[clipId].frames.Length > frame)
			SetSprite(anim.clips[clipId].frames[frame]);
	}
}

// ClipRect is the part of the sprite shown, in fractions of its size (the whole sprite by default).
public class tk2dClippedSprite : tk2dBaseSprite {
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}
