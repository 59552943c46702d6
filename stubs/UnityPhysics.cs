/*
 * Stand-in for the Unity engine's camera and physics (UnityEngine: Camera, Physics, Rigidbody,
 * Collider, CapsuleCollider, SphereCollider, BoxCollider, Collision, RaycastHit). Rigidbodies move
 * by their velocity (and gravity) each physics tick; colliders are spheres or upright capsules
 * whose first overlap calls OnCollisionEnter on both objects; two player capsules that overlap are
 * pushed apart. Raycasts test the same shapes, and boxes as boxes.
 * The camera is a plain perspective camera for screen-to-world rays; nothing is drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f, nearClipPlane = 0.3f;
		public bool orthographic;
		/// <summary>
		/// With no camera tagged MainCamera, this stub falls back to the first Camera it finds,
		/// unlike Unity, whose Camera.main then gives null.
		/// </summary>
		public static Camera main
		{
			get
			{
				return Engine.AllComponents().OfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera")
					?? Engine.AllComponents().OfType<Camera>().FirstOrDefault();
			}
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height;
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float nx = (p.x / Screen.width * 2 - 1) * tan * aspect, ny = (p.y / Screen.height * 2 - 1) * tan;
			if (orthographic)
				return new Ray(transform.TransformPoint(new Vector3(nx / tan * orthographicSize, ny / tan * orthographicSize, 0)), transform.forward);
			return new Ray(transform.position, transform.TransformDirection(new Vector3(nx, ny, 1)));
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Ray r = ScreenPointToRay(p);
			return orthographic ? r.origin + r.direction * p.z : r.GetPoint(p.z == 0 ? nearClipPlane : p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 l = transform.InverseTransformPoint(w);
			float aspect = (float)Screen.width / Screen.height;
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			if (l.z <= 0) return new Vector3(-1, -1, l.z);
			return new Vector3((l.x / l.z / tan / aspect + 1) / 2 * Screen.width, (l.y / l.z / tan + 1) / 2 * Screen.height, l.z);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.GetComponent<Rigidbody>(); } }
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public Vector3 relativeVelocity;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic, detectCollisions = true, freezeRotation;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion q) { transform.rotation = q; }
		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: velocity += f / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += f * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += f / mass; break;
				default: velocity += f; break;
			}
		}
		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
		internal virtual float Radius { get { return 0.5f; } }
		internal virtual float HalfHeight { get { return 0f; } }
		internal virtual Vector3 Centre { get { return Vector3.zero; } }
		/// <summary>Nearest point of the collider's core segment to p (capsules stand upright).</summary>
		internal Vector3 CoreNearest(Vector3 p)
		{
			Vector3 c = transform.TransformPoint(Centre);
			float h = Math.Max(0, HalfHeight - Radius) * transform.lossyScale.y;
			return new Vector3(c.x, Mathf.Clamp(p.y, c.y - h, c.y + h), c.z);
		}
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return Radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z)); } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		internal override float Radius { get { return radius; } }
		internal override Vector3 Centre { get { return center; } }
	}

	public class CapsuleCollider : Collider
	{
		/// <summary>
		/// This capsule has no direction setting and always stands along the local y axis, unlike
		/// Unity's, whose axis can be X, Y or Z.
		/// </summary>
		public float radius = 0.5f, height = 2f;
		public Vector3 center;
		internal override float Radius { get { return radius; } }
		internal override float HalfHeight { get { return height / 2; } }
		internal override Vector3 Centre { get { return center; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;
		/// <summary>
		/// Outside raycasts, a box here collides as an upright capsule whose radius is half its
		/// wider side, unlike Unity, which tests the box shape.
		/// </summary>
		internal override float Radius { get { return Math.Max(size.x, size.z) / 2; } }
		internal override float HalfHeight { get { return size.y / 2; } }
		internal override Vector3 Centre { get { return center; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>>();
		static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		static Tuple<Collider, Collider> Pair(Collider a, Collider b)
		{
			return a.GetHashCode() <= b.GetHashCode() ? Tuple.Create(a, b) : Tuple.Create(b, a);
		}
		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			if (a == null || b == null) return;
			if (ignore) ignored.Add(Pair(a, b)); else ignored.Remove(Pair(a, b));
		}

		static IEnumerable<Collider> Live()
		{
			return Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled);
		}

		/// <summary>
		/// Overloads without a mask use ~0, so the Ignore Raycast layer is hit too, unlike Unity,
		/// whose default mask leaves that layer out.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 dir) { RaycastHit h; return Raycast(new Ray(origin, dir), out h, float.PositiveInfinity, ~0); }
		public static bool Raycast(Vector3 origin, Vector3 dir, float max) { RaycastHit h; return Raycast(new Ray(origin, dir), out h, max, ~0); }
		public static bool Raycast(Vector3 origin, Vector3 dir, float max, int mask) { RaycastHit h; return Raycast(new Ray(origin, dir), out h, max, mask); }
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, ~0); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float max) { return Raycast(ray, out hit, max, ~0); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float max, int mask)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			bool found = false;
			foreach (Collider c in Live())
			{
				if ((mask & (1 << c.gameObject.layer)) == 0) continue;
				float d;
				if (!RayHits(ray, c, out d) || d > max || d >= hit.distance) continue;
				found = true;
				// The normal is just the reversed ray direction, unlike Unity, which reports the
				// surface normal at the hit point.
				hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
			}
			return found;
		}

		/// <summary>Marches along the ray to the first point within the collider's shape.</summary>
		static bool RayHits(Ray ray, Collider c, out float dist)
		{
			if (c is BoxCollider box) return RayHitsBox(ray, box, out dist);
			Vector3 centre = c.CoreNearest(ray.origin);
			float r = c.WorldRadius, along = Vector3.Dot(centre - ray.origin, ray.direction);
			Vector3 closest = ray.GetPoint(Math.Max(0, along));
			Vector3 core = c.CoreNearest(closest);
			float off = (closest - core).magnitude;
			dist = 0;
			if (off > r) return false;
			dist = Math.Max(0, along - (float)Math.Sqrt(r * r - off * off));
			return true;
		}

		/// <summary>Slab test against the box in its own (unrotated, unscaled) frame.</summary>
		static bool RayHitsBox(Ray ray, BoxCollider box, out float dist)
		{
			Vector3 o = box.transform.InverseTransformPoint(ray.origin) - box.center, d = box.transform.InverseTransformDirection(ray.direction);
			float near = 0, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float half = box.size[i] / 2;
				if (Math.Abs(d[i]) < 1e-6f) { if (Math.Abs(o[i]) > half) { dist = 0; return false; } continue; }
				float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			dist = near;
			return near <= far;
		}

		/// <summary>One physics tick: move rigidbodies, then report each new touching pair.</summary>
		internal static void Step(float dt)
		{
			List<Collider> colliders = Live().ToList();
			foreach (Rigidbody rb in colliders.Select(c => c.GetComponent<Rigidbody>()).Concat(Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>())).Where(r => r != null).Distinct())
			{
				if (rb.isKinematic) continue;
				if (rb.useGravity) rb.velocity += gravity * dt;
				if (rb.drag > 0) rb.velocity *= Math.Max(0, 1 - rb.drag * dt);
				rb.transform.position += rb.velocity * dt;
				if (rb.angularVelocity != Vector3.zero)
					rb.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
			}
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject) continue;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra == null && rb == null) continue;
					if ((ra != null && !ra.detectCollisions) || (rb != null && !rb.detectCollisions)) continue;
					var key = Pair(a, b);
					if (ignored.Contains(key)) continue;
					Vector3 pa = a.CoreNearest(b.transform.position), pb = b.CoreNearest(pa);
					pa = a.CoreNearest(pb);
					if ((pa - pb).magnitude > a.WorldRadius + b.WorldRadius) continue;
					now.Add(key);
					// Only two solid capsules are pushed apart; other overlapping pairs pass
					// through each other, unlike Unity, which resolves every non-trigger contact.
					if (a is CapsuleCollider && b is CapsuleCollider && !a.isTrigger && !b.isTrigger) Separate(a, b, ra, rb);
					// Only the first tick of a contact is reported; OnCollisionStay,
					// OnCollisionExit and their trigger forms, which Unity sends, never come from
					// this stub.
					if (touching.Contains(key)) continue;
					Vector3 rel = (ra == null ? Vector3.zero : ra.velocity) - (rb == null ? Vector3.zero : rb.velocity);
					Report(a, b, -rel);
					Report(b, a, rel);
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		/// <summary>Two standing capsules push each other apart on the ground, shared by their movable bodies.</summary>
		static void Separate(Collider a, Collider b, Rigidbody ra, Rigidbody rb)
		{
			Vector3 d = b.transform.position - a.transform.position;
			d.y = 0;
			float overlap = a.WorldRadius + b.WorldRadius - d.magnitude;
			if (overlap <= 0 || d.magnitude < 1e-5f) return;
			bool ma = ra != null && !ra.isKinematic, mb = rb != null && !rb.isKinematic;
			if (!ma && !mb) return;
			Vector3 push = d.normalized * overlap / (ma && mb ? 2 : 1);
			if (ma) a.transform.position -= push;
			if (mb) b.transform.position += push;
		}

		static void Report(Collider self, Collider other, Vector3 rel)
		{
			if (self.destroyed || !self.gameObject.activeInHierarchy) return;
			if (self.isTrigger || other.isTrigger)
				self.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
			else
				self.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other.gameObject, collider = other, relativeVelocity = rel }, SendMessageOptions.DontRequireReceiver);
		}

		public static void Reset() { ignored.Clear(); touching.Clear(); }
	}
}

namespace UnityEngine
{
	/// <summary>A 2D box (UI hit area) in world units around its object.</summary>
	public class Collider2D : Component
	{
		public bool enabled = true;
		public Vector2 size = new Vector2(1, 1), offset;
		/// <summary>
		/// The box is tested without the object's rotation, unlike a Unity BoxCollider2D, which
		/// turns with its object.
		/// </summary>
		internal bool Contains(Vector2 p)
		{
			Vector3 c = transform.position + (Vector3)offset, s = transform.lossyScale;
			return Mathf.Abs(p.x - c.x) <= size.x * Mathf.Abs(s.x) / 2 && Mathf.Abs(p.y - c.y) <= size.y * Mathf.Abs(s.y) / 2;
		}
	}

	public class BoxCollider2D : Collider2D { }

	public static class Physics2D
	{
		public static Collider2D[] OverlapPointAll(Vector2 point)
		{
			return Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>())
				.Where(c => c.enabled && c.Contains(point)).ToArray();
		}
	}
}
