// Stand-in for the Unity engine: Host, the frame loop that a host program drives (scenes, prefabs, Awake/Start/Update, coroutines, Invoke, Destroy). Not the engine; a small replacement so the game's scripts run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public static float FixedStep = 0.02f;
		public static Action<string> SceneBuilder;
		public static List<string> SceneNames = new List<string>();
		// The project's script execution order: behaviours of a listed type run Start and the updates
		// at its number (lower first), the others at 0; equal numbers keep creation order.
		public static Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();

		internal class Invocation { internal MonoBehaviour owner; internal string method; internal double at; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<GameObject> prefabs = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		internal static string pendingLoad;
		internal static int frameCount;
		static List<Component> pendingAwake = new List<Component>();
		static int buildDepth;
		static Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		public static void Reset() {
			foreach (GameObject go in objects) go.destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			foreach (GameObject go in prefabs) MarkDestroyed(go);
			objects.Clear(); components.Clear(); prefabs.Clear(); invokes.Clear(); coroutines.Clear();
			destroyQueue.Clear(); pendingAwake.Clear(); MovieTexture.playing.Clear();
			pendingLoad = null; buildDepth = 0; frameCount = 0;
			Input.ClearKeys();
			Input.SetMouse(Vector3.zero, false);
			Time.now = 0; Time.timeScale = 1;
			Application.levelName = "";
		}

		public static void LoadScene(string name) {
			pendingLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentRef is null && !go.keep) DestroyNow(go);
			Application.levelName = name;
			Build(() => { if (SceneBuilder != null) SceneBuilder(name); });
		}

		public static void Build(Action build) {
			buildDepth++;
			try { build(); } finally { buildDepth--; }
			if (buildDepth > 0) return;
			List<Component> wake = new List<Component>(pendingAwake);
			pendingAwake.Clear();
			foreach (Component c in wake) Created(c);
		}

		public static GameObject MakePrefab(GameObject go) {
			go.transform.parent = null;
			prefabs.Add(go);
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) {
				t.go.isPrefab = true;
				objects.Remove(t.go);
				foreach (Component c in t.go.comps) { components.Remove(c); pendingAwake.Remove(c); }
			}
			return go;
		}

		// A new (or newly activated) component gets Awake now, or after the Build that made it.
		internal static void Created(Component c) {
			if (c.awoken || c.destroyed || c.go.isPrefab) return;
			// While a Build is running, Awake waits until the outermost Build ends. Unity instead
			// calls Awake inside AddComponent on an active object, so code that reads another
			// component's Awake results straight after adding it can see a different state here.
			if (buildDepth > 0) { if (!pendingAwake.Contains(c)) pendingAwake.Add(c); return; }
			if (!c.go.activeInHierarchy) return;
			c.awoken = true;
			Send(c, "Awake");
		}

		public static void Frame() {
			if (pendingLoad != null) LoadScene(pendingLoad);
			frameCount++;
			Input.BeginFrame();
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started || !b.Live || !b.awoken) continue;
				b.started = true;
				IEnumerator routine = Send(b, "Start") as IEnumerator;
				if (routine != null) b.StartCoroutine(routine);
			}
			// FixedUpdate runs exactly once per Frame in this stub. Unity may run it zero or
			// several times in one frame.
			Phase("FixedUpdate");
			float dt = Time.deltaTime;
			foreach (Component c in components.ToArray()) {
				Rigidbody r = c as Rigidbody;
				if (r is null || r.isKinematic || !r.Live) continue;
				r.transform.position += r.velocity * dt;
				r.velocity *= Math.Max(0, 1 - r.drag * dt);
			}
			Phase("Update");
			foreach (Invocation i in invokes.ToArray()) {
				if (!invokes.Contains(i) || Time.now + 1e-5 < i.at) continue;
				invokes.Remove(i);
				if (!i.owner.destroyed) Send(i.owner, i.method);
			}
			foreach (Coroutine c in coroutines.ToArray()) {
				if (!c.done && (c.owner.destroyed || !c.owner.go.activeInHierarchy)) c.done = true;
				if (!c.done && c.frame != frameCount && c.Ready) c.Advance();
			}
			coroutines.RemoveAll(c => c.done);
			Phase("LateUpdate");
			Time.now = Math.Round(Time.now + dt, 6);
			foreach (Component c in components.ToArray()) if (c.Live) c.Tick(dt);
			MovieTexture.TickAll(dt);
			foreach (KeyValuePair<Object, double> d in destroyQueue.ToArray()) {
				if (d.Value > Time.now + 1e-5) continue;
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingLoad != null) LoadScene(pendingLoad);
		}

		public static void Run(float seconds) {
			double end = Time.now + seconds;
			int frames = 0;
			while (Time.now + 1e-5 < end && (Time.timeScale > 0 || frames * FixedStep < seconds)) { Frame(); frames++; }
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list.OrderBy(b => ExecutionOrder.TryGetValue(b.GetType(), out int order) ? order : 0).ToList();
		}

		static void Phase(string message) {
			foreach (MonoBehaviour b in Behaviours()) if (b.started && b.Live) Send(b, message);
		}

		// OnDestroy for components that had Awake; then the object and its children become fake-null.
		internal static void DestroyNow(Object obj) {
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			// Destroying a Transform here destroys its whole GameObject and all of its children.
			// Unity refuses to destroy a Transform component and logs an error instead.
			if (comp is Transform) go = comp.go;
			if (!(go is null)) {
				Transform[] all = go.GetComponentsInChildren<Transform>(true);
				foreach (Transform t in all)
					foreach (Component c in t.go.comps.ToArray()) if (c.awoken && !c.destroyed) Send(c, "OnDestroy");
				if (!(go.transform.parentRef is null)) go.transform.parentRef.kids.Remove(go.transform);
				foreach (Transform t in all) {
					foreach (Component c in t.go.comps) { c.destroyed = true; components.Remove(c); }
					t.go.destroyed = true;
					objects.Remove(t.go);
				}
			} else if (!(comp is null)) {
				if (comp.awoken) Send(comp, "OnDestroy");
				comp.destroyed = true;
				comp.go.comps.Remove(comp);
				components.Remove(comp);
			} else obj.destroyed = true;
		}

		static void MarkDestroyed(GameObject go) {
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) {
				t.go.destroyed = true;
				foreach (Component c in t.go.comps) c.destroyed = true;
			}
		}

		// Calls a Unity message (no parameters, public or not) on the target if its type declares it.
		internal static object Send(Component target, string name) {
			Type type = target.GetType();
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			if (m == null) return null;
			try { return m.Invoke(target, null); }
			catch (TargetInvocationException e) { LogException(e.InnerException, target, name); return null; }
		}

		// An exception in a script is logged and the frame goes on, as in Unity.
		internal static void LogException(Exception e, Component target, string where) {
			Debug.LogError(e.GetType().Name + " in " + target.GetType().Name + "." + where + ": " + e.Message + "\n" + e.StackTrace);
		}
	}
}
