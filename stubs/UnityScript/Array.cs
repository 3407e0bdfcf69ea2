// Stand-in for the UnityScript runtime library: UnityScript.Lang.Array. Not the library; a small replacement written
// from the game's calls. A growable list of objects: setting an index past the end grows it with nulls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang {
	public class Array : IEnumerable {
		List<object> items;

		public Array(params object[] values) { items = new List<object>(values); }

		public int length { get { return items.Count; } }

		public object this[int index] {
			get { return items[index]; }
			set {
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}

		public void Add(object value) { items.Add(value); }
		public int Push(object value) { items.Add(value); return items.Count; }

		// The items as a typed array, e.g. ToBuiltin(typeof(bool)) gives a bool[].
		public System.Array ToBuiltin(Type type) {
			System.Array result = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) result.SetValue(items[i], i);
			return result;
		}

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}
}
