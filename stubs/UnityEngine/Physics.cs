// Stand-in for the Unity engine's physics: rigidbodies integrated each fixed step with gravity,
// box and sphere colliders as bounding boxes, collision and trigger messages, and raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1;
		public float drag;
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		/// <summary>
		/// freezeRotation and centerOfMass are stored but Step never reads them, and nothing in
		/// Step turns a body; Unity uses both when it solves rotation.
		/// </summary>
		public bool freezeRotation;
		public Vector3 centerOfMass;
		internal Vector3 force, moveTarget;
		internal bool hasMoveTarget;

		public void AddForce(Vector3 f) { force += f; }
		public void AddRelativeForce(Vector3 f) { force += transform.TransformDirection(f); }
		public void MovePosition(Vector3 position) { moveTarget = position; hasMoveTarget = true; }
		/// <summary>
		/// The rotation is set at once here; Unity applies MoveRotation during the next physics
		/// step.
		/// </summary>
		public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }
	}

	public abstract class Collider : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public bool isTrigger;
		/// <summary>
		/// material is never read; sliding is slowed by the fixed Friction constant for every pair
		/// instead of by the physic material's friction as in Unity.
		/// </summary>
		public Material material;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null)
						return r;
				}
				return null;
			}
		}
		/// <summary>The world-space box that the collider fills.</summary>
		public abstract Bounds bounds { get; }
		internal bool Live { get { return isEnabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
				return b;
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * WorldRadius * 2); } }
	}


	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public Collider collider;
		public Rigidbody rigidbody;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = ~(1 << 2);
		const float Skin = 0.01f;
		const float Friction = 5;

		static readonly HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();
		static readonly HashSet<KeyValuePair<Collider, Collider>> triggers = new HashSet<KeyValuePair<Collider, Collider>>();

		static List<Collider> AllColliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
				if (((Collider)o).Live)
					all.Add((Collider)o);
			return all;
		}

		/// <summary>One fixed step: forces and gravity move each body, which stops at the surfaces it meets.</summary>
		internal static void Step(float dt)
		{
			List<Collider> all = AllColliders();
			HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
			HashSet<KeyValuePair<Collider, Collider>> overlapping = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				Rigidbody body = (Rigidbody)o;
				if (body.destroyed)
					continue;
				if (body.isKinematic)
				{
					if (body.hasMoveTarget)
						body.transform.position = body.moveTarget;
				}
				else
				{
					Vector3 acceleration = body.force / Math.Max(body.mass, 1e-4f) + (body.useGravity ? gravity : Vector3.zero);
					body.velocity = (body.velocity + acceleration * dt) * Math.Max(0, 1 - body.drag * dt);
					body.transform.position += body.velocity * dt;
				}
				body.force = Vector3.zero;
				body.hasMoveTarget = false;

				List<Collider> own = all.FindAll(c => c.attachedRigidbody == body);
				foreach (Collider mine in own)
					foreach (Collider other in all)
					{
						if (other.attachedRigidbody == body || mine.destroyed || other.destroyed)
							continue;
						KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(mine, other);
						if (mine.isTrigger || other.isTrigger)
						{
							if (mine.bounds.Intersects(other.bounds))
								overlapping.Add(pair);
							continue;
						}
						Vector3 n;
						float depth;
						if (!Penetration(mine.bounds, other.bounds, out n, out depth))
							continue;
						// A kinematic body touching a collider with no rigidbody still gets
						// OnCollisionEnter here, which Unity does not send for that pair; and no
						// OnCollisionStay or OnTriggerStay is ever sent, unlike Unity, which sends
						// them each step while the contact lasts.
						touching.Add(pair);
						Vector3 relative = body.velocity - (other.attachedRigidbody != null ? other.attachedRigidbody.velocity : Vector3.zero);
						if (!body.isKinematic)
						{
							body.transform.position += n * depth;
							float into = Vector3.Dot(body.velocity, n);
							if (into < 0)
								body.velocity -= n * into;
							// Friction slows the sliding along the surface.
							Vector3 sliding = body.velocity - n * Vector3.Dot(body.velocity, n);
							body.velocity -= sliding * Math.Min(1, Friction * dt);
						}
						if (!contacts.Contains(pair))
						{
							contacts.Add(pair);
							Notify(mine, other, "OnCollisionEnter", relative);
						}
					}
			}
			foreach (KeyValuePair<Collider, Collider> pair in new List<KeyValuePair<Collider, Collider>>(contacts))
				if (!touching.Contains(pair))
				{
					contacts.Remove(pair);
					if (!pair.Key.destroyed && !pair.Value.destroyed)
						Notify(pair.Key, pair.Value, "OnCollisionExit", Vector3.zero);
				}
			foreach (KeyValuePair<Collider, Collider> pair in overlapping)
				if (triggers.Add(pair))
					NotifyTrigger(pair.Key, pair.Value, "OnTriggerEnter");
			foreach (KeyValuePair<Collider, Collider> pair in new List<KeyValuePair<Collider, Collider>>(triggers))
				if (!overlapping.Contains(pair))
				{
					triggers.Remove(pair);
					if (!pair.Key.destroyed && !pair.Value.destroyed)
						NotifyTrigger(pair.Key, pair.Value, "OnTriggerExit");
				}
		}

		/// <summary>Whether the boxes touch (within a small skin); the normal out of b, and how far a must move along it.</summary>
		static bool Penetration(Bounds a, Bounds b, out Vector3 normal, out float depth)
		{
			normal = Vector3.up;
			depth = float.MaxValue;
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			for (int axis = 0; axis < 3; axis++)
			{
				float up = bmax[axis] - amin[axis], down = amax[axis] - bmin[axis];
				if (up < -Skin || down < -Skin)
					return false;
				if (Math.Min(up, down) < depth)
				{
					depth = Math.Min(up, down);
					normal = Vector3.zero;
					normal[axis] = up < down ? 1 : -1;
				}
			}
			// Within the skin the boxes touch without overlapping: the contact stays, nothing moves.
			depth = Math.Max(depth, 0);
			return true;
		}

		static Rigidbody BodyOf(Collider c) { return c.attachedRigidbody; }

		static void Notify(Collider mine, Collider other, string message, Vector3 relative)
		{
			Rigidbody mineBody = BodyOf(mine), otherBody = BodyOf(other);
			GameObject first = mineBody != null ? mineBody.gameObject : mine.gameObject;
			GameObject second = otherBody != null ? otherBody.gameObject : other.gameObject;
			Host.SendMessage(first, message, new Collision { collider = other, rigidbody = otherBody, relativeVelocity = relative }, SendMessageOptions.DontRequireReceiver);
			Host.SendMessage(second, message, new Collision { collider = mine, rigidbody = mineBody, relativeVelocity = relative }, SendMessageOptions.DontRequireReceiver);
		}

		static void NotifyTrigger(Collider mine, Collider other, string message)
		{
			Host.SendMessage(BodyOf(mine) != null ? BodyOf(mine).gameObject : mine.gameObject, message, other, SendMessageOptions.DontRequireReceiver);
			Host.SendMessage(BodyOf(other) != null ? BodyOf(other).gameObject : other.gameObject, message, mine, SendMessageOptions.DontRequireReceiver);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }

		/// <summary>The nearest enabled collider on the ray within maxDistance whose layer is in the mask.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in AllColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				float t;
				Vector3 normal;
				if (!Intersect(origin, dir, c, out t, out normal) || t > best)
					continue;
				best = t;
				found = true;
				hitInfo = new RaycastHit { point = origin + dir * t, distance = t, collider = c, normal = normal };
			}
			return found;
		}

		static bool Intersect(Vector3 origin, Vector3 dir, Collider c, out float t, out Vector3 normal)
		{
			t = 0;
			normal = Vector3.up;
			if (c is SphereCollider)
			{
				SphereCollider s = (SphereCollider)c;
				Vector3 center = s.transform.TransformPoint(s.center), oc = origin - center;
				float r = s.WorldRadius, b = Vector3.Dot(oc, dir), q = oc.sqrMagnitude - r * r, disc = b * b - q;
				if (disc < 0)
					return false;
				float sq = (float)Math.Sqrt(disc);
				t = -b - sq;
				// A ray that starts inside a collider does not hit it.
				if (t < 0)
					return false;
				normal = (origin + dir * t - center).normalized;
				return true;
			}
			Bounds box = c.bounds;
			float tmin = 0, tmax = float.MaxValue;
			int hitAxis = -1;
			for (int axis = 0; axis < 3; axis++)
			{
				if (Math.Abs(dir[axis]) < 1e-8f)
				{
					if (origin[axis] < box.min[axis] || origin[axis] > box.max[axis])
						return false;
					continue;
				}
				float t1 = (box.min[axis] - origin[axis]) / dir[axis], t2 = (box.max[axis] - origin[axis]) / dir[axis];
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
				if (t1 > tmin) { tmin = t1; hitAxis = axis; }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax)
					return false;
			}
			t = tmin;
			// A ray that starts inside a collider does not hit it.
			if (hitAxis < 0)
				return false;
			normal = Vector3.zero;
			normal[hitAxis] = dir[hitAxis] > 0 ? -1 : 1;
			return true;
		}

		internal static void Reset() { contacts.Clear(); triggers.Clear(); }
	}
}
