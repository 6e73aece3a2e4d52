// Stand-in for UnityEngine.Physics, Ray and RaycastHit: trigger overlaps and rays along the camera's view.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();

		/// <summary>
		/// Only OnTriggerEnter is sent, and no Rigidbody is needed; Unity also sends OnTriggerStay
		/// and OnTriggerExit and needs a Rigidbody on one of the pair.
		/// </summary>
		public static void Step()
		{
			List<Collider> all = new List<Collider>();
			foreach (Collider c in Engine.Components<Collider>())
				if (c.enabled) all.Add(c);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
					now.Add((a, b));
					if (!overlapping.Contains((a, b)) && !overlapping.Contains((b, a))) entered.Add((a, b));
				}
			overlapping = now;
			foreach ((Collider a, Collider b) in entered)
			{
				Engine.SendMessage(a.gameObject, "OnTriggerEnter", b);
				Engine.SendMessage(b.gameObject, "OnTriggerEnter", a);
			}
		}

		/// <summary>
		/// The ray's direction is ignored and every ray runs toward larger z; Unity casts along the
		/// given direction.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in Engine.Components<Collider>())
			{
				if (!c.enabled) continue;
				Vector3 min, max;
				c.GetBox(out min, out max);
				if (ray.origin.x < min.x || ray.origin.x > max.x || ray.origin.y < min.y || ray.origin.y > max.y || max.z < ray.origin.z) continue;
				float d = System.Math.Max(0f, min.z - ray.origin.z);
				if (d < best)
				{
					best = d;
					hit.collider = c;
					hit.distance = d;
				}
			}
			return hit.collider != null;
		}
	}
}
