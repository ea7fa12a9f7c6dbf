// Stand-in for Unity's physics, lite: Rigidbody velocity and angular velocity move the body
// each fixed step (no gravity, no forces); sphere and box colliders; Raycast and OverlapSphere;
// after each fixed step, pairs with a sphere that newly overlap get OnTriggerEnter (either is a
// trigger) or OnCollisionEnter, on both sides (two boxes never meet: no script answers such a
// pair). As in Unity, a pair needs a Rigidbody on one side, colliders of one body don't meet,
// and a ray starting inside a collider doesn't hit it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
		public Vector3 center;
		internal virtual bool RayHit(Ray ray, out float distance) { distance = 0f; return false; }
		// The point of this collider nearest to p (p itself when inside).
		internal virtual Vector3 Closest(Vector3 p) { return transform.position; }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal float WorldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
		}
		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 d = p - WorldCenter;
			return d.magnitude <= WorldRadius ? p : WorldCenter + d.normalized * WorldRadius;
		}
		internal override bool RayHit(Ray ray, out float distance)
		{
			Vector3 oc = ray.origin - WorldCenter;
			float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r;
			float disc = b * b - c;
			distance = 0f;
			if (c < 0f || disc < 0f) return false;
			distance = -b - Mathf.Sqrt(disc);
			return distance >= 0f;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal Vector3 Half
		{
			get { Vector3 s = transform.lossyScale; return new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f; }
		}
		Vector3 ToLocal(Vector3 p) { return Quaternion.Inverse(transform.rotation) * (p - WorldCenter); }
		bool Contains(Vector3 p)
		{
			Vector3 l = ToLocal(p), h = Half;
			return Mathf.Abs(l.x) < h.x && Mathf.Abs(l.y) < h.y && Mathf.Abs(l.z) < h.z;
		}
		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 l = ToLocal(p), h = Half;
			Vector3 c = new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
			return WorldCenter + transform.rotation * c;
		}
		internal override bool RayHit(Ray ray, out float distance)
		{
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 o = inv * (ray.origin - WorldCenter), d = inv * ray.direction, h = Half;
			float tMin = 0f, tMax = float.MaxValue;
			distance = 0f;
			if (Contains(ray.origin)) return false;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-8f) { if (Mathf.Abs(o[i]) > h[i]) return false; continue; }
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				tMin = Mathf.Max(tMin, t1);
				tMax = Mathf.Min(tMax, t2);
				if (tMin > tMax) return false;
			}
			distance = tMin;
			return true;
		}
	}

	/// <summary>
	/// Holds only point and collider. Unity's RaycastHit also gives normal, distance and more.
	/// </summary>
	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	/// <summary>
	/// Carries only the other collider. Unity's Collision also gives contacts, impulse and
	/// relativeVelocity.
	/// </summary>
	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { touching.Clear(); cached = null; }

		static List<Collider> cached;
		static int cachedVersion = -1;

		static List<Collider> Colliders()
		{
			if (cached != null && cachedVersion == Host.Version) return cached;
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Host.LiveObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider col && !col.destroyed) list.Add(col);
			cached = list; cachedVersion = Host.Version;
			return list;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (direction == Vector3.zero) return false;
			Ray ray = new Ray(origin, direction);
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				float d;
				if (c.RayHit(ray, out d) && d <= best)
				{
					best = d; found = true;
					hitInfo = new RaycastHit { point = ray.GetPoint(d), collider = c };
				}
			}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in Colliders()) if ((c.Closest(position) - position).magnitude <= radius) list.Add(c);
			return list.ToArray();
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (a is SphereCollider sa) return (b.Closest(sa.WorldCenter) - sa.WorldCenter).magnitude <= sa.WorldRadius;
			if (b is SphereCollider sb) return (a.Closest(sb.WorldCenter) - sb.WorldCenter).magnitude <= sb.WorldRadius;
			return false;
		}

		/// <summary>
		/// Only Enter messages are sent. Unity also sends OnTriggerStay, OnTriggerExit,
		/// OnCollisionStay and OnCollisionExit, none of which this stub delivers.
		/// </summary>
		internal static void Step(float dt)
		{
			foreach (GameObject go in Host.LiveObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is Rigidbody rb && !rb.isKinematic && !rb.destroyed)
						{
							// The body is moved by setting its position, so colliders pass through
							// each other. Unity's solver would push non-trigger colliders apart.
							rb.transform.position += rb.velocity * dt;
							if (rb.angularVelocity != Vector3.zero) rb.transform.Rotate(rb.angularVelocity * (Mathf.Rad2Deg * dt), Space.World);
						}

			List<Collider> all = new List<Collider>(Colliders());
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			Rigidbody[] bodies = all.ConvertAll(c => c.attachedRigidbody).ToArray();
			for (int i = 0; i < all.Count; i++)
			{
				Rigidbody ri = bodies[i];
				for (int j = i + 1; j < all.Count; j++)
				{
					Rigidbody rj = bodies[j];
					if (ri == null && rj == null) continue;
					if (ri != null && ReferenceEquals(ri, rj)) continue;
					if (!Overlap(all[i], all[j])) continue;
					var pair = (all[i], all[j]);
					now.Add(pair);
					if (!touching.Contains(pair)) entered.Add(pair);
				}
			}
			touching = now;
			foreach (var (a, b) in entered)
			{
				if (a.destroyed || b.destroyed) continue;
				// Two kinematic bodies, or a kinematic body and a collider with no Rigidbody,
				// still get OnCollisionEnter here. Unity sends collision messages only when one
				// side is a non-kinematic Rigidbody.
				if (a.isTrigger || b.isTrigger) { Deliver(a, "OnTriggerEnter", b); Deliver(b, "OnTriggerEnter", a); }
				else { Deliver(a, "OnCollisionEnter", new Collision { collider = b }); Deliver(b, "OnCollisionEnter", new Collision { collider = a }); }
			}
		}

		// To the collider's object and, when its Rigidbody sits on a parent, to that object too.
		static void Deliver(Collider self, string message, object argument)
		{
			Host.SendToObject(self.gameObject, message, argument);
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject) Host.SendToObject(rb.gameObject, message, argument);
		}
	}
}
