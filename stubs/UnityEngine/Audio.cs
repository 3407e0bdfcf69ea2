// Stand-in for the Unity engine: AudioSource and AudioClip. No sound is made; playback only keeps time. Not the engine; a small replacement so the game's scripts run.
using System;

namespace UnityEngine {
	public class AudioClip : Object {
		float seconds;
		public int frequency = 44100;
		AudioClip() { }
		public AudioClip(string name, float length) { this.name = name; seconds = length; }
		public float length { get { return seconds; } }
	}

	// Playback runs in game time: time moves on while playing, and a clip that is not looped stops
	// at its end. PlayOneShot plays beside the clip and counts for isPlaying.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1, pan;
		public bool loop, playOnAwake = true;
		public float time;
		[NonSerialized] bool playing;
		[NonSerialized] float oneShotLeft;

		void Awake() { if (playOnAwake && clip != null) Play(); }

		public bool isPlaying { get { return playing || oneShotLeft > 0; } }
		public int timeSamples {
			get { return clip == null ? 0 : (int)(time * clip.frequency); }
			set { if (clip != null) time = (float)value / clip.frequency; }
		}
		public void Play() { playing = true; }
		public void Stop() { playing = false; time = 0; oneShotLeft = 0; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) oneShotLeft = Math.Max(oneShotLeft, clip.length); }

		internal override void Tick(float dt) {
			oneShotLeft = Math.Max(0, oneShotLeft - dt);
			if (!playing) return;
			float length = clip == null ? 0 : clip.length;
			time += dt * Math.Abs(pitch);
			if (time < length) return;
			if (loop && length > 0) time %= length;
			else { playing = false; time = 0; }
		}
	}
}
