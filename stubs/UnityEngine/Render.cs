// Stand-in for the Unity engine: Renderer, Material, textures, MovieTexture, Animation and ParticleSystem (state kept in game time; nothing is drawn). Not the engine; a small replacement so the game's scripts run.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		Material shared;
		[NonSerialized] bool ownMaterial;
		public Material sharedMaterial { get { return shared; } set { shared = value; ownMaterial = false; } }
		// The first read of material gives this renderer its own copy of the shared material.
		public Material material {
			get {
				if (!ownMaterial) { shared = shared == null ? new Material() : new Material(shared); ownMaterial = true; }
				return shared;
			}
			set { shared = value; ownMaterial = true; }
		}
	}
	public class MeshRenderer : Renderer { }

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	}

	public class Texture : Object { }

	// Plays in game time and stops by itself after its duration.
	public class MovieTexture : Texture {
		internal static List<MovieTexture> playing = new List<MovieTexture>();
		float seconds, position;
		public AudioClip audioClip;
		MovieTexture() { }
		public MovieTexture(string name, float duration) { this.name = name; seconds = duration; }
		public float duration { get { return seconds; } }
		public bool isPlaying { get { return playing.Contains(this); } }
		public void Play() { if (!isPlaying) playing.Add(this); }
		public void Stop() { playing.Remove(this); position = 0; }
		internal static void TickAll(float dt) {
			foreach (MovieTexture m in playing.ToArray()) {
				m.position += dt;
				if (m.position >= m.seconds) m.Stop();
			}
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object {
		float seconds;
		public WrapMode wrapMode;
		AnimationClip() { }
		public AnimationClip(string name, float length) { this.name = name; seconds = length; }
		public float length { get { return seconds; } }
	}

	[Serializable]
	public class AnimationState {
		public string name;
		public AnimationClip clip;
		public float speed = 1, time;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip == null ? 0 : clip.length; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
	}

	// Clips play in game time: a looped clip's time keeps growing, a ClampForever clip holds at its
	// end, any other clip stops there and rewinds.
	public class Animation : Behaviour {
		public AnimationClip clip;
		public bool playAutomatically = true;
		List<AnimationState> states = new List<AnimationState>();

		void Awake() { if (playAutomatically && clip != null) Play(); }

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		void AddClip(AnimationClip clip, string newName) {
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode });
		}
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation) {
			if (clip != null && this[clip.name] == null) AddClip(clip, clip.name);
			AnimationState state = this[animation];
			if (state == null) return false;
			foreach (AnimationState s in states) if (s != state) { s.enabled = false; s.time = 0; }
			state.enabled = true;
			return true;
		}
		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		public bool isPlaying { get { return states.Exists(s => s.enabled); } }

		internal override void Tick(float dt) {
			foreach (AnimationState s in states) {
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong || s.time < s.length) continue;
				if (s.wrapMode == WrapMode.ClampForever) s.time = s.length;
				else { s.enabled = false; s.time = 0; }
			}
		}
	}

	// Plays from Play until Stop; playOnAwake starts it.
	public class ParticleSystem : Component {
		public bool playOnAwake = true;
		[NonSerialized] bool playing;
		void Awake() { if (playOnAwake) Play(); }
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Play(bool withChildren) {
			foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) p.playing = true;
		}
		public void Stop() { playing = false; }
	}
}
