// Stand-in for the Unity engine: Object (fake null, Instantiate, Destroy) and the script attributes. Not the engine; a small replacement so the game's scripts run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable SYSLIB0050 // the field and type flags tell which fields Instantiate copies
namespace UnityEngine {
	public class Object {
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal static bool Dead(Object o) { return o is null || o.destroyed; }

		// A destroyed Object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			if (a is null) return Dead(b);
			if (b is null) return Dead(a);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return this == (o as Object); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) {
			return Clone(original, null, null);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Clone(original, position, rotation);
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) {
			if (obj is null) return;
			Host.destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
		}
		/// <summary>
		/// Unlike Unity, which warns and does nothing for an object that is not at the root of its
		/// hierarchy, this marks the root of that object's hierarchy to be kept.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject;
			if (go is null && target is Component) go = ((Component)target).go;
			if (!(go is null)) go.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type) {
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// Only components are searched, so unlike Unity a search for GameObject gives an empty
		/// array.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (Component c in Host.components)
				if (type.IsInstanceOfType(c) && c.go.activeInHierarchy) found.Add(c);
			return found.ToArray();
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		// Clones a GameObject with its children and components; fields that point inside the cloned
		// hierarchy are remapped to the clones. Other objects are copied memberwise.
		static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			if (go is null && original is Component) go = ((Component)original).go;
			if (go is null) {
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			Vector3 pos = position ?? go.transform.position;
			Vector3 rot = rotation.HasValue ? rotation.Value.eulerAngles : go.transform.eulerAngles;
			GameObject root = CloneObject(go, map, made);
			root.name = go.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, 0);
			root.transform.position = pos;
			root.transform.eulerAngles = rot;
			foreach (Component c in made) Host.Created(c);
			return map[original];
		}

		static GameObject CloneObject(GameObject src, Dictionary<Object, Object> map, List<Component> made) {
			GameObject dst = new GameObject(src.name);
			dst.tag = src.tag;
			dst.activeFlag = src.activeFlag;
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (Component c in src.comps) {
				if (c is Transform) continue;
				Component n = dst.AddRaw(c.GetType());
				map[c] = n;
				made.Add(n);
			}
			foreach (Transform child in src.transform.kids) {
				GameObject k = CloneObject(child.gameObject, map, made);
				k.transform.parentRef = dst.transform;
				dst.transform.kids.Add(k.transform);
			}
			return dst;
		}

		/// <summary>
		/// Unlike Unity, which copies only serialized fields, private fields are copied too; only
		/// fields marked NonSerialized and delegate fields are not copied.
		/// </summary>
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth) {
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(dst, Remap(f.GetValue(src), map, depth));
		}

		static object Remap(object v, Dictionary<Object, Object> map, int depth) {
			if (v == null) return null;
			Object o = v as Object;
			if (!(o is null)) { Object n; return map.TryGetValue(o, out n) ? n : o; }
			Type t = v.GetType();
			if (v is Array) {
				Array a = (Array)((Array)v).Clone();
				if (!t.GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map, depth), i);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) l.Add(Remap(e, map, depth));
				return l;
			}
			if (t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && t != typeof(string) && t.Assembly != typeof(object).Assembly && depth < 7) {
				object copy = Activator.CreateInstance(t, true);
				CopyFields(v, copy, map, depth + 1);
				return copy;
			}
			return v;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
