// Stand-in of Unity's Collider, BoxCollider, Rigidbody and Physics (UnityEngine): shapes and body settings kept; no dynamics,
// rays hit nothing; trigger colliders send OnTriggerEnter when their world boxes start to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		// the body on this object or a parent (only one really added: a placeholder's GetComponent would make one)
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					foreach (Component c in t.gameObject.components) if (c is Rigidbody && !c.destroyed) return (Rigidbody)c;
				return null;
			}
		}

		// world-space box around the shape (rotation ignored)
		public virtual Bounds bounds { get { return new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.zero); } }

		internal Bounds WorldBox(Vector3 localCenter, Vector3 localSize)
		{
			if (transform == null) return new Bounds(localCenter, localSize);
			Vector3 size = Vector3.Scale(localSize, transform.lossyScale);
			return new Bounds(transform.TransformPoint(localCenter), new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z)));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds { get { return WorldBox(center, size); } }
	}

	public class Rigidbody : Component
	{
		public bool useGravity { get; set; } = true;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }

		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// After each fixed step, as Unity: for enabled shaped colliders on active objects, a pair of which at least one is a
		// trigger and one has a body (on its object or a parent) gets OnTriggerEnter on both sides when their boxes start to
		// overlap (OnTriggerStay and OnTriggerExit are not sent: the code has none).
		internal static void Triggers(IEnumerable<Component> components)
		{
			List<Collider> live = components.OfType<BoxCollider>().Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy).ToList<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					if (!(a.isTrigger || b.isTrigger) || (a.attachedRigidbody == null && b.attachedRigidbody == null)
						|| a.attachedRigidbody == b.attachedRigidbody && a.attachedRigidbody != null || !a.bounds.Intersects(b.bounds)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Enter(a, b);
					Enter(b, a);
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Enter(Collider self, Collider other)
		{
			if (self.destroyed || other.destroyed) return;
			Rigidbody body = self.attachedRigidbody;
			var targets = new List<GameObject> { self.gameObject };
			if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
			World.Send(targets, "OnTriggerEnter", other, true, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Reset() { touching.Clear(); }
	}
}
