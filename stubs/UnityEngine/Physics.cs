// Stand-in for Unity 4's physics, in its plainest form: bodies move by their velocity (and fall
// with gravity); box colliders that overlap send OnTriggerEnter/OnTriggerStay when either is a
// trigger, else OnCollisionEnter once when a body with a Rigidbody meets another collider.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r) return r; } return null; }
		}
		internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center), s = Vector3.Scale(size, transform.lossyScale);
			Vector3 half = new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)) * 0.5f;
			min = c - half;
			max = c + half;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	/// <summary>
	/// Holds no fields in this stub, unlike Unity's RaycastHit, which carries the hit point,
	/// normal, distance and collider.
	/// </summary>
	public struct RaycastHit { }

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<long> touching = new HashSet<long>();

		static long Key(Collider a, Collider b)
		{
			int ha = a.GetHashCode(), hb = b.GetHashCode();
			return ha < hb ? ((long)ha << 32) | (uint)hb : ((long)hb << 32) | (uint)ha;
		}

		internal static void Reset() { touching.Clear(); }

		// The project's layer collision matrix: colliders on two ignored layers never meet.
		static readonly HashSet<int> ignoredLayers = new HashSet<int>();
		static int LayerKey(int a, int b) { return System.Math.Min(a, b) * 32 + System.Math.Max(a, b); }
		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (ignore) ignoredLayers.Add(LayerKey(layer1, layer2)); else ignoredLayers.Remove(LayerKey(layer1, layer2));
		}

		/// <summary>
		/// Unlike Unity, this stub sends trigger messages even when neither collider has a
		/// Rigidbody, never sends OnTriggerExit, OnCollisionStay or OnCollisionExit, never pushes
		/// overlapping bodies apart and never turns a body by its angularVelocity.
		/// </summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Engine.FindAll<Rigidbody>())
			{
				if (body.isKinematic) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				body.transform.position += body.velocity * dt;
			}
			List<Collider> colliders = Engine.FindAll<Collider>().FindAll(c => c.enabled);
			HashSet<long> now = new HashSet<long>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (!a || !b || !a.enabled || !b.enabled) continue;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra != null && ra == rb) continue;
					if (ignoredLayers.Contains(LayerKey(a.gameObject.layer, b.gameObject.layer))) continue;
					Vector3 amin, amax, bmin, bmax;
					a.Bounds(out amin, out amax);
					b.Bounds(out bmin, out bmax);
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					long key = Key(a, b);
					now.Add(key);
					bool first = !touching.Contains(key);
					if (a.isTrigger || b.isTrigger)
					{
						string message = first ? "OnTriggerEnter" : "OnTriggerStay";
						Send(a.gameObject, message, b);
						Send(b.gameObject, message, a);
					}
					else if (first && (ra != null || rb != null))
					{
						Vector3 lo = new Vector3(Mathf.Max(amin.x, bmin.x), Mathf.Max(amin.y, bmin.y), Mathf.Max(amin.z, bmin.z));
						Vector3 hi = new Vector3(Mathf.Min(amax.x, bmax.x), Mathf.Min(amax.y, bmax.y), Mathf.Min(amax.z, bmax.z));
						ContactPoint[] contacts = { new ContactPoint { point = (lo + hi) * 0.5f } };
						Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b, contacts = contacts });
						Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a, contacts = contacts });
					}
				}
			touching = now;
		}

		static void Send(GameObject g, string message, object arg)
		{
			if (g) g.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
