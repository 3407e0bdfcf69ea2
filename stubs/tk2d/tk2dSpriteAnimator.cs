// Stand-in for the tk2d (2D Toolkit) asset: tk2dSpriteAnimator, tk2dSpriteAnimation and tk2dSpriteAnimationClip.
// Not the asset; a small replacement written from the game's calls. The animator advances its clip in game time in
// its Update and shows each frame's sprite name on the sprite of its GameObject; a Once clip stops on its last frame
// and fires AnimationCompleted. Art is missing: a clip name that the library does not hold becomes a blank
// placeholder clip (8 frames at 16 fps, Once) that is added to the library on its first Play.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationClip {
	public enum WrapMode { Loop, Once }
	public string name = "";
	public string[] frames = new string[0];
	public float fps = 30;
	public WrapMode wrapMode = WrapMode.Loop;
}

public class tk2dSpriteAnimation : UnityEngine.Object {
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	public tk2dSpriteAnimationClip GetClipByName(string name) {
		foreach (tk2dSpriteAnimationClip clip in clips) if (clip.name == name) return clip;
		return null;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public tk2dSpriteAnimation Library;
	public int DefaultClipId;
	public bool playAutomatically;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	tk2dSpriteAnimationClip clip;
	float clipTime;
	bool playing;
	tk2dBaseSprite sprite;

	public tk2dSpriteAnimationClip CurrentClip { get { return clip; } }
	public bool IsPlaying(string name) { return playing && clip != null && clip.name == name; }

	// The sprite on the same GameObject; one is added when the object has none.
	public tk2dBaseSprite Sprite {
		get {
			if (!sprite) sprite = GetComponent<tk2dBaseSprite>();
			if (!sprite) sprite = gameObject.AddComponent<tk2dSprite>();
			return sprite;
		}
	}

	public int CurrentFrame {
		get {
			if (clip == null || clip.frames.Length == 0) return 0;
			int frame = (int)(clipTime * clip.fps);
			if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop) return frame % clip.frames.Length;
			return Math.Min(frame, clip.frames.Length - 1);
		}
	}

	public virtual void Start() {
		if (playAutomatically && clip == null) Play();
	}

	// Plays the current clip again, or else the library's default clip.
	public void Play() {
		if (clip != null) Play(clip.name);
		else if (Library != null && DefaultClipId < Library.clips.Length) Play(Library.clips[DefaultClipId].name);
		else Play("Default");
	}

	// A clip that is already playing goes on; otherwise it starts from its first frame.
	public void Play(string name) {
		if (Library == null) Library = new tk2dSpriteAnimation();
		tk2dSpriteAnimationClip next = Library.GetClipByName(name);
		if (next == null) {
			next = new tk2dSpriteAnimationClip { name = name, fps = 16, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once, frames = new string[8] };
			for (int i = 0; i < next.frames.Length; i++) next.frames[i] = name + "_" + i;
			List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>(Library.clips);
			clips.Add(next);
			Library.clips = clips.ToArray();
		}
		if (playing && next == clip) return;
		clip = next;
		clipTime = 0;
		playing = true;
		ShowFrame();
	}

	public void Stop() { playing = false; }

	public void SetFrame(int frame) {
		if (clip == null || clip.fps <= 0) return;
		clipTime = frame / clip.fps;
		ShowFrame();
	}

	public virtual void Update() {
		if (!playing) return;
		clipTime += Time.deltaTime;
		ShowFrame();
		if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && clipTime * clip.fps >= clip.frames.Length) {
			playing = false;
			if (AnimationCompleted != null) AnimationCompleted(this, clip);
		}
	}

	void ShowFrame() {
		if (clip.frames.Length > 0) Sprite.SetSprite(clip.frames[CurrentFrame]);
	}
}
