// Stand-in for UnityEngine's Collider, BoxCollider and CapsuleCollider: boxes (center/size in the object's space) and a trigger pass after each frame's LateUpdate.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Vector3 center, size = new Vector3(1f, 1f, 1f);

		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static Collider()
		{
			Engine.OnLateFrame += TriggerPass;
			Engine.OnReset += () => touching.Clear();
		}

		protected virtual Vector3 BoxSize { get { return size; } }

		// World axis-aligned bounds of the box's eight corners.
		internal void GetBox(out Vector3 min, out Vector3 max)
		{
			Vector3 h = BoxSize * 0.5f;
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
				min = new Vector3(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y), System.Math.Min(min.z, p.z));
				max = new Vector3(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y), System.Math.Max(max.z, p.z));
			}
		}

		// Pairs of live colliders on different objects, at least one a trigger: Enter on the first overlapping frame, Stay after,
		// Exit once they part or one is disabled, deactivated or destroyed. Both objects get the message, with the other collider.
		static void TriggerPass()
		{
			Collider[] live = FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
			Vector3[] min = new Vector3[live.Length], max = new Vector3[live.Length];
			for (int i = 0; i < live.Length; i++) live[i].GetBox(out min[i], out max[i]);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider, string)> sends = new List<(Collider, Collider, string)>();
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++)
				{
					Collider a = live[i], b = live[j];
					if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || min[i].x > max[j].x || min[j].x > max[i].x ||
						min[i].y > max[j].y || min[j].y > max[i].y || min[i].z > max[j].z || min[j].z > max[i].z) continue;
					(Collider, Collider) pair = touching.Contains((b, a)) ? (b, a) : (a, b);
					now.Add(pair);
					sends.Add((pair.Item1, pair.Item2, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter"));
				}
			foreach ((Collider a, Collider b) in touching)
				if (!now.Contains((a, b))) sends.Add((a, b, "OnTriggerExit"));
			touching = now;
			foreach ((Collider a, Collider b, string message) in sends)
			{
				if (a != null) a.gameObject.SendMessage(message, b);
				if (b != null) b.gameObject.SendMessage(message, a);
			}
		}
	}

	public class BoxCollider : Collider { }

	// A box 2 radius wide and deep and height tall (at least 2 radius).
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2f;

		protected override Vector3 BoxSize { get { return new Vector3(2f * radius, System.Math.Max(height, 2f * radius), 2f * radius); } }
	}
}
