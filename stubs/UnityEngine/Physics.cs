// Stand-in for UnityEngine (engine): rigidbodies, box and sphere colliders, raycasts, and collision/trigger callbacks.
// Each physics step moves the rigidbodies and sweeps their colliders along the move, so fast bodies do not tunnel.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only two of Unity's four modes exist here: Force and Impulse are missing.
	/// </summary>
	public enum ForceMode
	{
		VelocityChange = 2,
		Acceleration = 5
	}

	public class Physics
	{
		internal static readonly Vector3 defaultGravity = new Vector3(0f, -9.81f, 0f);

		public static Vector3 gravity { get; set; } = defaultGravity;

		// Nearest enabled collider of an active object (triggers too, as Unity 4 does by default).
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			bool any = false;
			foreach (Collider c in Colliders())
			{
				RaycastHit h;
				if (c.Raycast(ray, out h, float.PositiveInfinity) && (!any || h.distance < hitInfo.distance))
				{
					hitInfo = h;
					any = true;
				}
			}
			return any;
		}

		static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject g in Engine.objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.comps)
						if (c is Collider && ((Collider)c).Usable) all.Add((Collider)c);
			return all;
		}

		internal static void Step(float dt)
		{
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (GameObject g in Engine.objects)
				foreach (Component c in g.comps)
					if (c is Rigidbody) bodies.Add((Rigidbody)c);
			foreach (Rigidbody rb in bodies)
			{
				if (!rb.go.activeInHierarchy)
				{
					rb.swept = false;
					continue;
				}
				Transform tr = rb.transform;
				Vector3 from, to;
				if (!rb.isKinematic)
				{
					if (rb.useGravity) rb.velocity += gravity * dt;
					from = tr.position;
					to = from + rb.velocity * dt;
				}
				else
				{
					to = tr.position;
					from = rb.swept ? rb.last : to;
				}
				Move(rb, from, to);
				rb.last = tr.position;
				rb.swept = true;
			}
		}

		struct Hit { public Collider other; public float t; public Vector3 normal; }

		static void Move(Rigidbody rb, Vector3 from, Vector3 to)
		{
			Transform tr = rb.transform;
			Collider own = null;
			// Only the first usable collider on the body's own object is swept. Unity also moves
			// colliders on child objects as part of the body.
			foreach (Component c in rb.go.comps)
				if (c is Collider && ((Collider)c).Usable) { own = (Collider)c; break; }
			Vector3 delta = to - from;
			float dist = delta.magnitude;
			if (own != null && dist <= 1e-6f)
			{
				if (!rb.isKinematic) tr.position = to;
				return;
			}
			HashSet<Collider> touching = new HashSet<Collider>();
			List<Hit> hits = new List<Hit>();
			Ray ray = new Ray(from, delta);
			Vector3 grow = Vector3.zero;
			if (own != null)
			{
				Bounds b = own.bounds;
				grow = b.extents;
				ray = new Ray(from + (b.center - tr.position), delta);
				foreach (Collider c in Colliders())
				{
					if (IsWithin(c.transform, tr)) continue;
					float t;
					Vector3 n;
					bool inside;
					if (!c.Cast(ray, grow, out t, out n, out inside) || t > dist) continue;
					if (inside && !c.isTrigger && !own.isTrigger) { touching.Add(c); continue; }
					hits.Add(new Hit { other = c, t = t, normal = n });
				}
				hits.Sort((x, y) => x.t.CompareTo(y.t));
			}
			bool dynamic = !rb.isKinematic;
			int count = hits.Count;
			Vector3 end = to;
			for (int i = 0; i < hits.Count; i++)
			{
				if (!dynamic || hits[i].other.isTrigger || own.isTrigger) continue;
				count = i + 1;
				end = from + ray.direction * hits[i].t;
				float vn = Vector3.Dot(rb.velocity, hits[i].normal);
				if (vn < 0f) rb.velocity -= hits[i].normal * vn;
				break;
			}
			if (dynamic) tr.position = end;
			// Only the Enter messages are ever sent. Unity also sends OnCollisionStay,
			// OnCollisionExit, OnTriggerStay and OnTriggerExit, which this stub never does.
			for (int i = 0; i < count; i++)
			{
				Hit h = hits[i];
				touching.Add(h.other);
				if (rb.touching.Contains(h.other) || !own.Usable || !h.other.Usable) continue;
				Vector3 point = ray.GetPoint(h.t) - Vector3.Scale(h.normal, grow);
				if (h.other.isTrigger || own.isTrigger)
				{
					Engine.SendAll(own.go, "OnTriggerEnter", h.other);
					Engine.SendAll(h.other.go, "OnTriggerEnter", own);
				}
				else
				{
					Engine.SendAll(own.go, "OnCollisionEnter", new Collision(h.other, point));
					Engine.SendAll(h.other.go, "OnCollisionEnter", new Collision(own, point));
				}
			}
			rb.touching = touching;
		}

		static bool IsWithin(Transform t, Transform root)
		{
			for (; t != null; t = t.par)
				if (t == root) return true;
			return false;
		}
	}

	public sealed class Rigidbody : Component
	{
		[NonSerialized] internal HashSet<Collider> touching = new HashSet<Collider>();
		[NonSerialized] internal Vector3 last;
		[NonSerialized] internal bool swept;

		public Vector3 velocity { get; set; }
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		/// <summary>
		/// Stored but never read: this stub never rotates a body, whereas Unity lets collisions
		/// turn it unless rotation is frozen.
		/// </summary>
		public bool freezeRotation { get; set; }

		// Mass is 1: ForceMode.Acceleration and the default (Force) mode act alike.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (!isKinematic) velocity += mode == ForceMode.VelocityChange ? force : force * Time.deltaTime;
		}

		public void AddRelativeForce(float x, float y, float z)
		{
			if (!isKinematic) velocity += transform.rotation * new Vector3(x, y, z) * Time.deltaTime;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		internal bool Usable { get { return enabled && !destroyed && go != null && go.activeInHierarchy; } }

		// World-space axis-aligned box around the collider.
		public Bounds bounds { get { return WorldBounds(); } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default(RaycastHit);
			float t;
			Vector3 n;
			bool inside;
			if (!Usable || !Cast(ray, Vector3.zero, out t, out n, out inside) || inside || t > distance) return false;
			hitInfo = new RaycastHit(this, ray.GetPoint(t), t);
			return true;
		}

		internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }

		// Ray against this collider grown by the half size of a moving box (zero for a plain ray).
		internal virtual bool Cast(Ray ray, Vector3 grow, out float t, out Vector3 normal, out bool inside)
		{
			t = 0f;
			normal = Vector3.zero;
			inside = false;
			return false;
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		Vector3 HalfSize() { return Vector3.Abs(Vector3.Scale(size, transform.lossyScale)) * 0.5f; }

		internal override Bounds WorldBounds()
		{
			Quaternion r = transform.rotation;
			Vector3 h = HalfSize();
			Vector3 e = Vector3.Abs(r * new Vector3(h.x, 0f, 0f)) + Vector3.Abs(r * new Vector3(0f, h.y, 0f)) + Vector3.Abs(r * new Vector3(0f, 0f, h.z));
			return new Bounds(transform.TransformPoint(center), e * 2f);
		}

		internal override bool Cast(Ray ray, Vector3 grow, out float t, out Vector3 normal, out bool inside)
		{
			Quaternion r = transform.rotation, inv = Quaternion.Inverse(r);
			Vector3 ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward;
			Vector3 h = HalfSize() + new Vector3(Vector3.Dot(Vector3.Abs(ax), grow), Vector3.Dot(Vector3.Abs(ay), grow), Vector3.Dot(Vector3.Abs(az), grow));
			Vector3 d = inv * ray.direction;
			int axis;
			bool hit = Bounds.Slab(inv * (ray.origin - transform.TransformPoint(center)), d, h, out t, out axis);
			inside = hit && t < 0f;
			if (inside) t = 0f;
			Vector3 local = axis == 0 ? new Vector3(-Math.Sign(d.x), 0f, 0f) : axis == 1 ? new Vector3(0f, -Math.Sign(d.y), 0f) : new Vector3(0f, 0f, -Math.Sign(d.z));
			normal = axis < 0 ? -ray.direction : r * local;
			return hit;
		}
	}

	public sealed class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;

		float WorldRadius()
		{
			Vector3 s = Vector3.Abs(transform.lossyScale);
			return radius * Math.Max(s.x, Math.Max(s.y, s.z));
		}

		internal override Bounds WorldBounds()
		{
			float r = WorldRadius();
			return new Bounds(transform.position, new Vector3(r, r, r) * 2f);
		}

		internal override bool Cast(Ray ray, Vector3 grow, out float t, out Vector3 normal, out bool inside)
		{
			Vector3 c = transform.position;
			float r = WorldRadius() + Math.Max(grow.x, Math.Max(grow.y, grow.z));
			Vector3 m = ray.origin - c;
			float b = Vector3.Dot(m, ray.direction), q = m.sqrMagnitude - r * r, disc = b * b - q;
			t = 0f;
			normal = Vector3.zero;
			inside = q <= 0f;
			if (!inside && (b > 0f || disc < 0f)) return false;
			t = inside ? 0f : -b - MathF.Sqrt(disc);
			normal = inside ? -ray.direction : (ray.GetPoint(t) - c).normalized;
			return true;
		}
	}

	public struct RaycastHit
	{
		/// <summary>
		/// Internal here, while Unity's RaycastHit.distance is public.
		/// </summary>
		internal float distance;

		internal RaycastHit(Collider c, Vector3 point, float distance)
		{
			collider = c;
			this.point = point;
			this.distance = distance;
		}

		public Collider collider { get; }
		public Vector3 point { get; }
	}

	public struct ContactPoint
	{
		internal ContactPoint(Vector3 point) { this.point = point; }

		public Vector3 point { get; }
	}

	public class Collision
	{
		internal Collision(Collider other, Vector3 point)
		{
			collider = other;
			contacts = new[] { new ContactPoint(point) };
		}

		public Collider collider { get; }
		public ContactPoint[] contacts { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}
}
