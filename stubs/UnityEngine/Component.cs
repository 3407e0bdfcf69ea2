// Stand-in for the Unity engine: Component and Behaviour. Not the engine; a small replacement so the game's scripts run.
using System;

namespace UnityEngine {
	public class Component : Object {
		[NonSerialized] internal GameObject go;
		[NonSerialized] internal bool awoken, started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transformRef; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return go.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }

		public AudioSource audio { get { return go.audio; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }

		// Advanced once a frame by the host for live components that play over time.
		internal virtual void Tick(float dt) { }
		internal bool Live { get { return !destroyed && go.activeInHierarchy && !(this is Behaviour && !((Behaviour)this).enabled); } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}
}
