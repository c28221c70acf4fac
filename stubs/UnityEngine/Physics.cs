// Stand-in for UnityEngine's Physics and LayerMask: gravity, raycasts against the collider boxes, and the project's layer table.
using System;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Ray ray, float maxDistance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);
		}

		// Nearest enabled collider on an active object on the mask's layers; a ray that starts inside a box does not hit it.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			Vector3 d = direction.normalized;
			Collider best = null;
			float nearest = maxDistance;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.GetBox(out Vector3 min, out Vector3 max);
				float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
				if (Slab(origin.x, d.x, min.x, max.x, ref t0, ref t1) && Slab(origin.y, d.y, min.y, max.y, ref t0, ref t1) &&
					Slab(origin.z, d.z, min.z, max.z, ref t0, ref t1) && t0 >= 0f && t0 <= nearest)
				{
					nearest = t0;
					best = c;
				}
			}
			hitInfo = best == null ? new RaycastHit() : new RaycastHit { point = origin + d * nearest, collider = best };
			return best != null;
		}

		static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
		{
			if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
			float a = (min - o) / d, b = (max - o) / d;
			t0 = Math.Max(t0, Math.Min(a, b));
			t1 = Math.Min(t1, Math.Max(a, b));
			return t0 <= t1;
		}
	}

	public struct LayerMask
	{
		// the project's layers 8, 9, 10 (Unity's own are 0-7)
		public static int NameToLayer(string layerName) { int i = Array.IndexOf(new[] { "Floor", "Wall", "Enemy" }, layerName); return i < 0 ? i : i + 8; }
	}
}
