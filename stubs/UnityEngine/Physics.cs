// Stand-in for the Unity engine: colliders, Rigidbody, and Physics.RaycastAll (a ray along z that hits the colliders under its x/y point). Not the engine; a small replacement so the game's scripts run.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true, isTrigger;
		// World centre and half size of the collider's box.
		internal virtual void Box(out Vector3 center, out Vector3 extents) { center = transform.position; extents = Vector3.zero; }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
		internal override void Box(out Vector3 c, out Vector3 extents) {
			Vector3 scale = transform.lossyScale;
			c = transform.position + Vector3.Scale(scale, center);
			extents = Abs(Vector3.Scale(scale, size)) / 2;
		}
	}

	public class CapsuleCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		public int direction = 1;
		internal override void Box(out Vector3 c, out Vector3 extents) {
			Vector3 scale = transform.lossyScale;
			c = transform.position + Vector3.Scale(scale, center);
			Vector3 e = new Vector3(radius, radius, radius);
			float half = Math.Max(height / 2, radius);
			if (direction == 0) e.x = half; else if (direction == 1) e.y = half; else e.z = half;
			extents = Abs(Vector3.Scale(scale, e));
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		public float drag;
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics {
		// Hits every enabled collider whose x/y box holds the ray's origin and that lies ahead of it
		// along z, nearest first.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) {
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Component c in Host.components) {
				Collider col = c as Collider;
				if (col is null || !col.enabled || !c.go.activeInHierarchy) continue;
				Vector3 center, ext;
				col.Box(out center, out ext);
				if (Math.Abs(origin.x - center.x) > ext.x || Math.Abs(origin.y - center.y) > ext.y) continue;
				float d = direction.z == 0 ? 0 : (center.z - origin.z) * Math.Sign(direction.z);
				if (d < 0) continue;
				hits.Add(new RaycastHit { collider = col, distance = d, point = new Vector3(origin.x, origin.y, center.z) });
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
	}
}
