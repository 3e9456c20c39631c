// Stand-in for the Unity engine (not the real one): plain physics without gravity, colliders as oriented boxes or spheres, and the camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		/// <summary>The rigidbody on this object or a parent.</summary>
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
		}
		public new Rigidbody rigidbody { get { return attachedRigidbody; } }
		internal abstract Vector3 Center { get; }
		/// <summary>Half sizes along the object's axes; zero for a sphere.</summary>
		internal abstract Vector3 Half { get; }
		internal virtual float Radius { get { return 0; } }

		/// <summary>The point of this collider nearest to p.</summary>
		internal Vector3 Closest(Vector3 p)
		{
			Vector3 c = Center;
			if (Radius > 0)
			{
				Vector3 d = p - c;
				return d.magnitude <= Radius ? p : c + d.normalized * Radius;
			}
			Quaternion r = transform.rotation;
			Vector3 l = Quaternion.Inverse(r) * (p - c), h = Half;
			l = new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
			return c + r * l;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 Center { get { return transform.position + transform.rotation * center; } }
		internal override Vector3 Half { get { return size * 0.5f; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 Center { get { return transform.position + transform.rotation * center; } }
		internal override Vector3 Half { get { return Vector3.zero; } }
		internal override float Radius { get { return radius; } }
	}

	/// <summary>Treated as a box of its radius and height.</summary>
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2;
		internal override Vector3 Center { get { return transform.position + transform.rotation * center; } }
		internal override Vector3 Half { get { return new Vector3(radius, Math.Max(height / 2, radius), radius); } }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		internal Vector3 force;
		public void AddForce(Vector3 f) { force = force + f; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		/// <summary>Pushes away from the centre, less with distance and none beyond the radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 d = transform.position - explosionPosition;
			float dist = d.magnitude;
			if (dist > explosionRadius) return;
			AddForce(d.normalized * (explosionForce * (1 - dist / explosionRadius)));
		}
	}

	/// <summary>Adds its relative force, turned with the object, each physics step.</summary>
	public class ConstantForce : Behaviour
	{
		public Vector3 relativeForce;
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	/// <summary>What OnCollisionEnter receives: the other object and where they touch.</summary>
	public class Collision
	{
		public ContactPoint[] contacts;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity); }

		/// <summary>The nearest collider along the ray within maxDistance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			foreach (Collider c in Host.Colliders())
			{
				float t;
				if (Hit(c, ray, out t) && t <= best)
				{
					best = t;
					hitInfo.collider = c;
					hitInfo.distance = t;
					hitInfo.point = ray.GetPoint(t);
					// The normal points from the collider's centre to the hit point, so a box hit
					// off the middle of a face gets a slanted normal. Unity gives the face's own
					// normal.
					hitInfo.normal = (hitInfo.point - c.Center).normalized;
				}
			}
			return hitInfo.collider != null;
		}

		static bool Hit(Collider c, Ray ray, out float t)
		{
			t = 0;
			Vector3 o = ray.origin - c.Center;
			if (c.Radius > 0)
			{
				float b = Vector3.Dot(o, ray.direction), q = Vector3.Dot(o, o) - c.Radius * c.Radius, disc = b * b - q;
				if (disc < 0) return false;
				float s = (float)Math.Sqrt(disc);
				// A ray that starts inside a sphere hits its far side here, and one inside a box
				// hits at distance 0. Unity's raycasts skip any collider that contains the ray's
				// origin.
				t = -b - s < 0 ? -b + s : -b - s;
				return t >= 0;
			}
			Quaternion inv = Quaternion.Inverse(c.transform.rotation);
			Vector3 lo = inv * o, ld = inv * ray.direction, h = c.Half;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { lo.x, lo.y, lo.z }, ds = { ld.x, ld.y, ld.z }, hs = { h.x, h.y, h.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9)
				{
					if (Math.Abs(os[i]) > hs[i]) return false;
					continue;
				}
				float a = (-hs[i] - os[i]) / ds[i], b = (hs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			if (near > far || far < 0) return false;
			t = near < 0 ? 0 : near;
			return true;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			var found = new List<Collider>();
			foreach (Collider c in Host.Colliders())
				if (Vector3.Distance(c.Closest(position), position) <= radius) found.Add(c);
			return found.ToArray();
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			ignored.Add((collider1, collider2));
			ignored.Add((collider2, collider1));
		}

		/// <summary>Whether two colliders touch: spheres exactly, boxes on their face axes.</summary>
		internal static bool Touch(Collider a, Collider b)
		{
			if (a.Radius > 0 || b.Radius > 0)
			{
				Collider s = a.Radius > 0 ? a : b, o = s == a ? b : a;
				return Vector3.Distance(o.Closest(s.Center), s.Center) <= s.Radius;
			}
			Quaternion ra = a.transform.rotation, rb = b.transform.rotation;
			Vector3 d = b.Center - a.Center, ha = a.Half, hb = b.Half;
			Vector3[] ax = { ra * Vector3.right, ra * Vector3.up, ra * Vector3.forward, rb * Vector3.right, rb * Vector3.up, rb * Vector3.forward };
			foreach (Vector3 n in ax)
			{
				float pa = ha.x * Math.Abs(Vector3.Dot(ax[0], n)) + ha.y * Math.Abs(Vector3.Dot(ax[1], n)) + ha.z * Math.Abs(Vector3.Dot(ax[2], n));
				float pb = hb.x * Math.Abs(Vector3.Dot(ax[3], n)) + hb.y * Math.Abs(Vector3.Dot(ax[4], n)) + hb.z * Math.Abs(Vector3.Dot(ax[5], n));
				if (Math.Abs(Vector3.Dot(d, n)) > pa + pb) return false;
			}
			return true;
		}
	}

	/// <summary>A perspective camera; Camera.main is the active one tagged MainCamera.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main
		{
			get
			{
				// The Camera component's enabled flag is not checked here. Unity's Camera.main
				// returns only an enabled camera tagged MainCamera.
				foreach (GameObject go in Host.AllActive())
					if (go.tag == "MainCamera" && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}
		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }
		Vector3 Local(Vector3 screen, float depth)
		{
			float nx = screen.x / Screen.width * 2 - 1, ny = screen.y / Screen.height * 2 - 1;
			return new Vector3(nx * TanHalf * Aspect * depth, ny * TanHalf * depth, depth);
		}
		/// <summary>
		/// The ray starts at the camera's position here. Unity starts it on the near clipping
		/// plane.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.rotation * Local(position, 1)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + transform.rotation * Local(position, position.z); }
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			// A point behind the camera gives x and y of -1 here. Unity still projects the point
			// and reports it with a negative z.
			if (l.z <= 1e-6f) return new Vector3(-1, -1, l.z);
			return new Vector3((l.x / (l.z * TanHalf * Aspect) + 1) / 2 * Screen.width, (l.y / (l.z * TanHalf) + 1) / 2 * Screen.height, l.z);
		}
	}
}
