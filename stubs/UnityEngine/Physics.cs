// Stand-in for the Unity engine's physics: ray casts against colliders, rigid bodies falling and bouncing on the ground plane.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	/// <summary>
	/// Carries no data. Unity's Collision exposes the other collider, the contact points, the
	/// relative velocity and the impulse.
	/// </summary>
	public class Collision { }

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Transform transform { get { Rigidbody r = rigidbody; return r != null ? r.transform : collider != null ? collider.transform : null; } }
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
		}
		// World-space triangles of the shape (box and mesh); spheres override Hit.
		internal virtual IEnumerable<Vector3[]> Triangles() { yield break; }
		internal virtual bool Hit(Ray ray, out float distance, out Vector3 normal)
		{
			distance = float.MaxValue; normal = Vector3.zero;
			foreach (Vector3[] tri in Triangles())
			{
				float d;
				if (Physics.HitTriangle(ray, tri[0], tri[1], tri[2], out d) && d < distance)
				{
					distance = d;
					normal = Vector3.Cross(tri[1] - tri[0], tri[2] - tri[0]).normalized;
					if (Vector3.Dot(normal, ray.direction) > 0) normal = -normal;
				}
			}
			return distance < float.MaxValue;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
		static readonly int[] faces = { 0, 1, 3, 2, 4, 5, 7, 6, 0, 1, 5, 4, 2, 3, 7, 6, 0, 2, 6, 4, 1, 3, 7, 5 };
		internal override IEnumerable<Vector3[]> Triangles()
		{
			var c = new Vector3[8];
			for (int i = 0; i < 8; i++)
				c[i] = transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
			for (int f = 0; f < faces.Length; f += 4)
			{
				yield return new[] { c[faces[f]], c[faces[f + 1]], c[faces[f + 2]] };
				yield return new[] { c[faces[f]], c[faces[f + 2]], c[faces[f + 3]] };
			}
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		internal override IEnumerable<Vector3[]> Triangles()
		{
			if (sharedMesh == null) yield break;
			Vector3[] v = sharedMesh.vertices;
			int[] t = sharedMesh.triangles;
			for (int i = 0; i + 2 < t.Length; i += 3)
				yield return new[] { transform.TransformPoint(v[t[i]]), transform.TransformPoint(v[t[i + 1]]), transform.TransformPoint(v[t[i + 2]]) };
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }
		internal float worldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
		internal override bool Hit(Ray ray, out float distance, out Vector3 normal)
		{
			Vector3 oc = ray.origin - worldCenter;
			float r = worldRadius, b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r, disc = b * b - c;
			distance = -b - Mathf.Sqrt(disc);
			normal = (ray.GetPoint(distance) - worldCenter).normalized;
			return c > 0 && disc >= 0 && distance >= 0;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity
		{
			get { return v; }
			set { v = value; sleeping = false; }
		}
		public Vector3 angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic;
		Vector3 v;
		bool sleeping;
		[System.NonSerialized] internal bool touching;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			float dt = Time.fixedDeltaTime;
			velocity = v + (mode == ForceMode.Force ? force * (dt / mass) : mode == ForceMode.Acceleration ? force * dt : mode == ForceMode.Impulse ? force / mass : force);
		}
		public void Sleep() { sleeping = true; v = angularVelocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }

		// One fixed step: gravity, drag, motion, then the ground plane y = 0 (bounce, friction, collision messages).
		internal void Step(float dt)
		{
			if (isKinematic || sleeping) return;
			if (useGravity) v.y += Physics.gravity.y * dt;
			v *= Mathf.Max(0f, 1f - drag * dt);
			// Angular velocity is only damped: no step rotates the transform by it, whereas a
			// Unity rigidbody spins.
			angularVelocity *= Mathf.Max(0f, 1f - angularDrag * dt);
			Vector3 p = transform.position + v * dt;
			SphereCollider sphere = System.Array.Find(GetComponentsInChildren<SphereCollider>(), s => s.enabled && !s.isTrigger);
			// Rest height of the pivot above the ground plane y = 0. A sphere of radius 0.5 at
			// scale 1, centred on the pivot, gives 0.5 - 0 = 0.5, so the body rests with its pivot
			// at y = 0.5. With no solid sphere the pivot itself rests at y = 0. Unity would
			// instead collide with whatever ground colliders the scene has.
			float rest = sphere != null ? sphere.worldRadius - (sphere.worldCenter.y - transform.position.y) : 0f;
			bool wasTouching = touching;
			touching = p.y - rest <= 0.0001f;
			if (touching)
			{
				p.y = rest;
				if (v.y < 0f)
				{
					float vn = -v.y;
					v.y = vn > Physics.bounceThreshold ? vn * Physics.bounciness : 0f;
					Vector3 vt = new Vector3(v.x, 0, v.z);
					float slow = Physics.friction * (vn + v.y);
					vt = vt.magnitude <= slow ? Vector3.zero : vt - vt.normalized * slow;
					v.x = vt.x; v.z = vt.z;
				}
			}
			transform.position = p;
			if (touching != wasTouching || touching)
			{
				string message = !touching ? "OnCollisionExit" : wasTouching ? "OnCollisionStay" : "OnCollisionEnter";
				var collision = new Collision();
				foreach (MonoBehaviour b in gameObject.GetComponents<MonoBehaviour>()) EngineHost.Call(b, message, collision);
			}
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		// The ground's contact: bounciness of the ball on it, speed under which it stops bouncing, sliding/rolling friction.
		internal const float bounciness = 0.6f, bounceThreshold = 2f, friction = 0.6f;

		internal static void Step(float dt) { foreach (Rigidbody r in EngineHost.Live<Rigidbody>()) r.Step(dt); }

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = distance };
			foreach (Collider c in EngineHost.Live<Collider>())
			{
				float d;
				Vector3 n;
				if (c.enabled && c.Hit(ray, out d, out n) && d <= hit.distance && (hit.collider == null || d < hit.distance))
					hit = new RaycastHit { collider = c, distance = d, normal = n, point = ray.GetPoint(d) };
			}
			if (hit.collider == null) hit = new RaycastHit();
			return hit.collider != null;
		}

		internal static bool HitTriangle(Ray ray, Vector3 a, Vector3 b, Vector3 c, out float t)
		{
			Vector3 e1 = b - a, e2 = c - a, p = Vector3.Cross(ray.direction, e2);
			float det = Vector3.Dot(e1, p);
			t = 0;
			if (Mathf.Abs(det) < 1e-9f) return false;
			Vector3 s = ray.origin - a;
			float u = Vector3.Dot(s, p) / det;
			Vector3 q = Vector3.Cross(s, e1);
			float w = Vector3.Dot(ray.direction, q) / det;
			t = Vector3.Dot(e2, q) / det;
			return u >= 0 && w >= 0 && u + w <= 1 && t >= 0;
		}
	}
}
