// Stand-in for the Unity engine: Transform (position, scale, Euler rotation, parent and children). Not the engine; a small replacement so the game's scripts run.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	// World position = parent's world position + parent's lossy scale times localPosition; the
	// rotation is kept as Euler angles that add up along the parents but do not turn the children.
	public class Transform : Component, IEnumerable {
		Vector3 localPos, localEuler, localScl = Vector3.one;
		[NonSerialized] internal Transform parentRef;
		[NonSerialized] internal List<Transform> kids = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 lossyScale { get { return parentRef is null ? localScl : Vector3.Scale(parentRef.lossyScale, localScl); } }
		public Vector3 position {
			get { return parentRef is null ? localPos : parentRef.position + Vector3.Scale(parentRef.lossyScale, localPos); }
			set { localPos = parentRef is null ? value : Divide(value - parentRef.position, parentRef.lossyScale); }
		}
		Vector3 worldEuler { get { return parentRef is null ? localEuler : parentRef.worldEuler + localEuler; } }
		public Vector3 eulerAngles {
			get { return Quaternion.Euler(worldEuler).eulerAngles; }
			set { localEuler = parentRef is null ? value : value - parentRef.worldEuler; }
		}
		public Quaternion rotation { get { return Quaternion.Euler(worldEuler); } set { eulerAngles = value.eulerAngles; } }

		public void Rotate(Vector3 eulerAngles) { localEuler += eulerAngles; }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent {
			get { return parentRef; }
			set {
				Vector3 pos = position, euler = worldEuler, scale = lossyScale;
				if (!(parentRef is null)) parentRef.kids.Remove(this);
				parentRef = Dead(value) ? null : value;
				if (!(parentRef is null)) parentRef.kids.Add(this);
				localScl = parentRef is null ? scale : Divide(scale, parentRef.lossyScale);
				position = pos;
				eulerAngles = euler;
			}
		}
		public Transform root { get { return parentRef is null ? this : parentRef.root; } }
		public Transform GetChild(int index) { return kids[index]; }
		public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }

		// Finds a child by name, or by a path of names ("a/b").
		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				t = t.kids.Find(k => k.go.name == part);
				if (t is null) return null;
			}
			return t;
		}

		static Vector3 Divide(Vector3 a, Vector3 b) {
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}
	}
}
