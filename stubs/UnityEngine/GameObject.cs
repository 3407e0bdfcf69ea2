// Stand-in for the Unity engine: GameObject (components, active state, tags, lookups). Not the engine; a small replacement so the game's scripts run.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		[NonSerialized] internal List<Component> comps = new List<Component>();
		[NonSerialized] internal Transform transformRef;
		[NonSerialized] internal bool activeFlag = true, isPrefab, keep;
		string tagName = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			Host.objects.Add(this);
			transformRef = (Transform)AddRaw(typeof(Transform));
			Host.Created(transformRef);
		}

		public Transform transform { get { return transformRef; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get { return tagName; } set { tagName = value; } }

		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy {
			get { return activeFlag && (transformRef.parentRef is null || transformRef.parentRef.go.activeInHierarchy); }
		}

		// Turning an object on gives Awake to the components below it that have not had it yet.
		public void SetActive(bool value) {
			if (activeFlag == value) return;
			activeFlag = value;
			// Only Awake is sent here. Unlike Unity, which sends OnEnable when an object is
			// switched on and OnDisable when it is switched off, this stub sends neither.
			if (value && activeInHierarchy)
				foreach (Component c in GetComponentsInChildren(typeof(Component), false)) Host.Created(c);
		}

		internal Component AddRaw(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			if (!isPrefab) Host.components.Add(c);
			return c;
		}
		public Component AddComponent(Type componentType) {
			Component c = AddRaw(componentType);
			Host.Created(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) {
			foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponentInChildren(Type type) {
			Component[] all = GetComponentsInChildren(type, false);
			return all.Length > 0 ? all[0] : null;
		}
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) {
			List<Component> found = new List<Component>();
			Collect(type, includeInactive, found);
			return found.ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component {
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)c);
		}
		void Collect(Type type, bool includeInactive, List<Component> found) {
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in comps) if (type.IsInstanceOfType(c)) found.Add(c);
			foreach (Transform t in transformRef.kids) t.go.Collect(type, includeInactive, found);
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		// Finds an active scene object by name.
		public static GameObject Find(string name) {
			// The name must match the object's whole name. Unity's GameObject.Find also accepts a
			// hierarchy path such as "Parent/Child", but this stub does not.
			foreach (GameObject go in Host.objects) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag) {
			// Any tag string is accepted here, and an unknown tag simply gives null. Unity throws
			// an exception for a tag that is not defined in the project.
			foreach (GameObject go in Host.objects) if (go.tagName == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
	}
}
