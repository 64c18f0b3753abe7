// Stands in for Unity's physics: colliders as world boxes, trigger enter/stay/exit from overlaps,
// CharacterController.Move landing on top of solid colliders, and Physics.Linecast.
using System;
using System.Collections.Generic;
using UnityStub;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>Local box of the collider before the transform; each shape gives its own.</summary>
		internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.one); } }
		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBox;
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for (int i = 0; i < 8; i++)
				{
					Vector3 e = local.extents;
					Vector3 p = transform.TransformPoint(local.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
					min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
					max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
		internal Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
		}
		internal bool Live { get { return enabled && !IsDead && gameObject.activeInHierarchy; } }
		internal bool Moving { get { return this is CharacterController || attachedRigidbody != null; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Bounds LocalBox { get { return new Bounds(center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		/// <summary>
		/// Unity tests the true sphere, but here the sphere is its enclosing cube, so overlaps and
		/// linecasts also reach into the cube's corners.
		/// </summary>
		internal override Bounds LocalBox { get { return new Bounds(center, Vector3.one * (radius * 2f)); } }
	}

	/// <summary>Only marks its object as a moving body for trigger events; nothing is simulated.</summary>
	public class Rigidbody : Component { }

	[System.Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	/// <summary>A capsule standing along Y, handled as its box; Move stops on top of solid colliders.</summary>
	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		const float skinWidth = 0.08f;
		bool grounded;

		internal override Bounds LocalBox { get { return new Bounds(center, new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f)); } }
		public bool isGrounded { get { return grounded; } }
		public Vector3 velocity { get; private set; }

		/// <summary>
		/// Unity sweeps the capsule and slides along walls and ceilings, but this Move just shifts
		/// the position by motion. Only when motion.y is not positive does it lift the feet onto
		/// the highest solid top that lies between the old and new feet within skinWidth. Sides and
		/// Above are never reported.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 before = transform.position;
			float bottomBefore = bounds.min.y;
			transform.position = before + motion;
			CollisionFlags flags = CollisionFlags.None;
			if (motion.y <= 0f)
			{
				Bounds me = bounds;
				float top = float.NegativeInfinity;
				foreach (Collider c in Physics.Colliders())
				{
					if (c == this || c.isTrigger || c.transform.IsChildOf(transform)) continue;
					Bounds b = c.bounds;
					bool across = me.min.x < b.max.x && me.max.x > b.min.x && me.min.z < b.max.z && me.max.z > b.min.z;
					if (across && b.max.y <= bottomBefore + skinWidth && b.max.y >= me.min.y - skinWidth && b.max.y > top) top = b.max.y;
				}
				if (!float.IsNegativeInfinity(top))
				{
					transform.position += new Vector3(0f, Math.Max(0f, top - me.min.y), 0f);
					flags |= CollisionFlags.Below;
				}
			}
			grounded = (flags & CollisionFlags.Below) != 0;
			velocity = Time.deltaTime > 0f ? (transform.position - before) / Time.deltaTime : Vector3.zero;
			return flags;
		}
	}

	public static class Physics
	{
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static void Clear() { touching.Clear(); }

		internal static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Loop.objects)
				if (go.InScene && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).Live) list.Add((Collider)c);
			return list;
		}

		/// <summary>Each fixed step: OnTriggerEnter/Stay/Exit on both objects of every pair with a trigger and a moving body.</summary>
		internal static void Step()
		{
			List<Collider> all = Colliders();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Collider a in all)
			{
				if (!a.Moving) continue;
				Bounds ab = a.bounds;
				foreach (Collider b in all)
				{
					if (a == b || (!a.isTrigger && !b.isTrigger) || (b.Moving && now.Contains(new KeyValuePair<Collider, Collider>(b, a)))) continue;
					if (a.transform.root == b.transform.root && a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
					if (ab.Intersects(b.bounds)) now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			}
			foreach (KeyValuePair<Collider, Collider> p in touching)
				if (!now.Contains(p) && p.Key.Live && p.Value.Live) Tell(p, "OnTriggerExit");
			foreach (KeyValuePair<Collider, Collider> p in now)
			{
				if (!p.Key.Live || !p.Value.Live) continue;
				Tell(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Tell(KeyValuePair<Collider, Collider> p, string message)
		{
			To(p.Key, p.Value, message);
			if (p.Key.Live && p.Value.Live) To(p.Value, p.Key, message);
		}
		static void To(Collider self, Collider other, string message)
		{
			Messages.Send(self.gameObject, message, other);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject && body.gameObject.activeInHierarchy) Messages.Send(body.gameObject, message, other);
		}

		public static bool Linecast(Vector3 start, Vector3 end) { RaycastHit hit; return Linecast(start, end, out hit); }
		/// <summary>
		/// Each non-trigger collider's world box gets a slab test, and the smallest entry fraction
		/// wins. Unity may hit triggers and skips colliders the line starts inside. Here triggers
		/// are never hit, and a start inside a box hits it at distance 0. Only distance is filled
		/// in.
		/// </summary>
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.PositiveInfinity;
			bool found = false;
			Vector3 d = end - start;
			foreach (Collider c in Colliders())
			{
				if (c.isTrigger) continue;
				Bounds b = c.bounds;
				float enter = 0f, exit = 1f;
				bool miss = false;
				float[] from = { start.x, start.y, start.z }, dir = { d.x, d.y, d.z };
				float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Math.Abs(dir[i]) < 1e-6f) { miss = from[i] < lo[i] || from[i] > hi[i]; continue; }
					float t1 = (lo[i] - from[i]) / dir[i], t2 = (hi[i] - from[i]) / dir[i];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
					miss = enter > exit;
				}
				if (miss || enter >= best) continue;
				best = enter;
				found = true;
				hit.distance = d.magnitude * enter;
			}
			return found;
		}
	}
}
