// Stand-in for the HOTween asset (Holoville.HOTween): HOTween.To, TweenParms, EaseType, TweenDelegate and Tweener.
// Not the asset; a small replacement written from the game's calls. A tween moves a field or property of its target
// (float, Vector3 or Color; PlugVector3X/Y move one axis of a Vector3) from its value when the tween is made to the
// end value over the duration in game time, eased, then calls OnComplete. Tweens advance in the frame loop, in the
// Update of a runner behaviour on a GameObject kept by DontDestroyOnLoad (made again if it was destroyed). A tween
// whose target was destroyed is dropped without OnComplete.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween {
	public enum EaseType { EaseLinear, EaseInSine, EaseOutQuad, EaseOutQuint, EaseOutBack }

	public class TweenDelegate {
		public delegate void TweenCallback();
	}

	public class TweenParms {
		internal List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal TweenDelegate.TweenCallback onComplete;

		public TweenParms Prop(string propName, object endValue) {
			props.Add(new KeyValuePair<string, object>(propName, endValue));
			return this;
		}
		public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback callback) { onComplete = callback; return this; }
	}

	public class Tweener {
		internal object target;
		internal float duration, elapsed;
		internal TweenParms parms;
		internal List<Mover> movers = new List<Mover>();
		internal bool killed;

		public void Kill() { killed = true; HOTween.tweens.Remove(this); }
	}

	// One tweened member: its start value, its end value and its ease.
	internal class Mover {
		internal MemberInfo member;
		internal object start, end;
		internal int axis = -1;
		internal EaseType ease;

		internal object Get(object target) {
			PropertyInfo p = member as PropertyInfo;
			return p != null ? p.GetValue(target) : ((FieldInfo)member).GetValue(target);
		}
		internal void Set(object target, object value) {
			PropertyInfo p = member as PropertyInfo;
			if (p != null) p.SetValue(target, value); else ((FieldInfo)member).SetValue(target, value);
		}

		internal void Apply(object target, float t) {
			float e = Eased(ease, t);
			if (axis >= 0) {
				Vector3 v = (Vector3)Get(target), a = (Vector3)start;
				float to = (float)end, from = axis == 0 ? a.x : a.y;
				if (axis == 0) v.x = from + (to - from) * e; else v.y = from + (to - from) * e;
				Set(target, v);
			} else if (start is float) {
				Set(target, (float)start + ((float)end - (float)start) * e);
			} else if (start is Vector3) {
				Vector3 a = (Vector3)start, b = (Vector3)end;
				Set(target, new Vector3(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.z + (b.z - a.z) * e));
			} else if (start is Color) {
				Color a = (Color)start, b = (Color)end;
				Set(target, new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e));
			}
		}

		static float Eased(EaseType ease, float t) {
			float u = 1 - t;
			switch (ease) {
				case EaseType.EaseInSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
				case EaseType.EaseOutQuad: return 1 - u * u;
				case EaseType.EaseOutQuint: return 1 - u * u * u * u * u;
				case EaseType.EaseOutBack: const float s = 1.70158f; return u * u * ((s + 1) * -u + s) + 1;
				default: return t;
			}
		}
	}

	public static class HOTween {
		internal static List<Tweener> tweens = new List<Tweener>();
		static bool keepRunner = true, overwrite;
		static Runner runner;

		// keep: the runner survives scene loads; overwrite: a new tween of a member stops older tweens of it.
		public static void Init(bool keep, bool renameRunner, bool allowOverwrite) {
			keepRunner = keep;
			overwrite = allowOverwrite;
		}

		public static Tweener To(object target, float duration, string propName, object endValue) {
			return To(target, duration, new TweenParms().Prop(propName, endValue));
		}

		public static Tweener To(object target, float duration, TweenParms parms) {
			Tweener tw = new Tweener { target = target, duration = duration, parms = parms };
			Type type = target.GetType();
			foreach (KeyValuePair<string, object> prop in parms.props) {
				MemberInfo member = (MemberInfo)type.GetProperty(prop.Key) ?? type.GetField(prop.Key);
				if (member == null) throw new ArgumentException("HOTween: " + type.Name + " has no member " + prop.Key);
				Mover m = new Mover { member = member, ease = parms.ease };
				m.start = m.Get(target);
				PlugVector3Axis plug = prop.Value as PlugVector3Axis;
				if (plug != null) { m.axis = plug.axis; m.end = plug.end; m.ease = plug.ease; }
				else m.end = m.start is float ? Convert.ToSingle(prop.Value) : prop.Value;
				if (overwrite)
					foreach (Tweener old in tweens.ToArray())
						if (ReferenceEquals(old.target, target)) {
							old.movers.RemoveAll(o => o.member == member && (o.axis < 0 || m.axis < 0 || o.axis == m.axis));
							if (old.movers.Count == 0) old.Kill();
						}
				tw.movers.Add(m);
			}
			tweens.Add(tw);
			if (!runner) {
				GameObject go = new GameObject("HOTween");
				runner = go.AddComponent<Runner>();
				if (keepRunner) UnityEngine.Object.DontDestroyOnLoad(go);
			}
			return tw;
		}

		internal static void Step(float dt) {
			foreach (Tweener tw in tweens.ToArray()) {
				if (tw.killed) continue;
				UnityEngine.Object unityTarget = tw.target as UnityEngine.Object;
				if (!(unityTarget is null) && !unityTarget) { tw.Kill(); continue; }
				tw.elapsed = Math.Min(tw.elapsed + dt, tw.duration);
				float t = tw.duration > 0 ? tw.elapsed / tw.duration : 1;
				foreach (Mover m in tw.movers) m.Apply(tw.target, t);
				if (t < 1) continue;
				tw.Kill();
				if (tw.parms.onComplete != null) tw.parms.onComplete();
			}
		}

		internal class Runner : MonoBehaviour {
			public virtual void Update() { Step(Time.deltaTime); }
		}
	}
}

namespace Holoville.HOTween.Plugins {
	// Moves one axis (0 for x, 1 for y) of a Vector3 member to the end value with its own ease.
	public abstract class PlugVector3Axis {
		internal int axis;
		internal float end;
		internal EaseType ease;
	}

	public class PlugVector3X : PlugVector3Axis {
		public PlugVector3X(float endValue, EaseType easeType) { axis = 0; end = endValue; ease = easeType; }
	}

	public class PlugVector3Y : PlugVector3Axis {
		public PlugVector3Y(float endValue, EaseType easeType) { axis = 1; end = endValue; ease = easeType; }
	}
}
