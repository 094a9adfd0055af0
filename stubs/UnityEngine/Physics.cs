// Stand-in for the Unity engine (not Unity's code): cameras that turn a screen point into a ray,
// sphere colliders, ray casts and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;

		internal virtual float Radius { get { return 0; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override float Radius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public static class Physics
	{
		internal static HashSet<Tuple<Collider, Collider>> pairs = new HashSet<Tuple<Collider, Collider>>();

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }

		// The nearest non-trigger collider the ray meets within maxDistance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Player.LiveComponents<Collider>())
			{
				if (c.isTrigger) continue;
				Vector3 oc = ray.origin - c.transform.position;
				float b = Vector3.Dot(oc, ray.direction);
				float disc = b * b - (Vector3.Dot(oc, oc) - c.Radius * c.Radius);
				if (disc < 0) continue;
				float d = -b - (float)Math.Sqrt(disc);
				if (d < 0) d = -b + (float)Math.Sqrt(disc);
				if (d >= 0 && d <= maxDistance && d < hit.distance) { hit.collider = c; hit.distance = d; }
			}
			return hit.collider != null;
		}

		static bool Overlap(Collider a, Collider b)
		{
			return Vector3.Distance(a.transform.position, b.transform.position) < a.Radius + b.Radius;
		}

		// Each trigger that overlaps another object's collider: Enter once, Stay every frame, Exit
		// when they part; to both objects, each with the other's collider. None for the destroyed.
		internal static void Step()
		{
			Collider[] colliders = Player.LiveComponents<Collider>().ToArray();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.owner != b.owner && (a.isTrigger || b.isTrigger) && Overlap(a, b)) now.Add(Tuple.Create(a, b));
				}
			foreach (Tuple<Collider, Collider> p in pairs)
				if (!now.Contains(p) && Alive(p)) Send(p, "OnTriggerExit");
			foreach (Tuple<Collider, Collider> p in now)
			{
				if (!pairs.Contains(p) && Alive(p)) Send(p, "OnTriggerEnter");
				if (Alive(p)) Send(p, "OnTriggerStay");
			}
			pairs = now;
		}

		static bool Alive(Tuple<Collider, Collider> p)
		{
			return !p.Item1.destroyed && !p.Item2.destroyed && p.Item1.owner.activeInHierarchy && p.Item2.owner.activeInHierarchy;
		}

		static void Send(Tuple<Collider, Collider> p, string message)
		{
			Player.Deliver(p.Item1.owner, message, p.Item2);
			Player.Deliver(p.Item2.owner, message, p.Item1);
		}
	}

	// One pixel is one world unit; the screen's centre lies on the camera's forward axis.
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (Camera c in Player.LiveComponents<Camera>()) if (c.enabled && c.owner.tagName == "MainCamera") return c;
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Transform t = transform;
			return new Ray(t.position + t.right * (p.x - Screen.width / 2f) + t.up * (p.y - Screen.height / 2f), t.forward);
		}

		// The screen point of a world point; z is its distance along the camera's forward.
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Transform t = transform;
			Vector3 rel = world - t.position;
			return new Vector3(Vector3.Dot(rel, t.right) + Screen.width / 2f, Vector3.Dot(rel, t.up) + Screen.height / 2f, Vector3.Dot(rel, t.forward));
		}

		internal bool Shows(Vector3 world, out Vector3 screen)
		{
			screen = WorldToScreenPoint(world);
			return screen.z > 0 && screen.x >= 0 && screen.x < Screen.width && screen.y >= 0 && screen.y < Screen.height;
		}
	}
}
