// Stand-in for Unity's physics (UnityEngine): axis-aligned box colliders, rays and lines against them,
// trigger entry on overlap and bodies moved by their velocity. No gravity, no rotation. Not Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	/// <summary>An axis-aligned box round its transform's position.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		internal Vector3 min => transform.position + center - size * 0.5f;
		internal Vector3 max => transform.position + center + size * 0.5f;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>A force over one physics step on a body of mass 1.</summary>
		public void AddForce(Vector3 force) => velocity = velocity + force * Time.fixedDeltaTime;
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public float distance;
		public Vector3 point, normal;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<BoxCollider> Boxes() =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<BoxCollider>().Where(b => b.enabled && !b.destroyed);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
			Raycast(origin, direction, out hitInfo, Mathf.Infinity);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
			Raycast(origin, direction, out hitInfo, maxDistance, ~4);

		/// <summary>The nearest box in the layer mask that the ray enters within maxDistance; a box round the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			Vector3 d = direction.normalized;
			hitInfo = new RaycastHit { distance = maxDistance };
			bool found = false;
			foreach (BoxCollider b in Boxes())
			{
				if ((layerMask & (1 << b.gameObject.layer)) == 0) continue;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = 0;
				Vector3 lo = b.min, hi = b.max;
				for (int i = 0; i < 3; i++)
				{
					if (System.Math.Abs(d[i]) < 1e-9f)
					{
						if (origin[i] < lo[i] || origin[i] > hi[i]) near = float.PositiveInfinity;
						continue;
					}
					float t1 = (lo[i] - origin[i]) / d[i], t2 = (hi[i] - origin[i]) / d[i];
					if (System.Math.Min(t1, t2) > near) { near = System.Math.Min(t1, t2); axis = i; }
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				if (near > far || near < 0 || near > hitInfo.distance) continue;
				float s = d[axis] > 0 ? -1 : 1;
				hitInfo = new RaycastHit
				{
					distance = near, point = origin + d * near, collider = b,
					normal = new Vector3(axis == 0 ? s : 0, axis == 1 ? s : 0, axis == 2 ? s : 0)
				};
				found = true;
			}
			return found;
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) =>
			Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end));

		/// <summary>Moves each body by its velocity, then sends OnTriggerEnter both ways for boxes that start to overlap, one a trigger.</summary>
		internal static void Step()
		{
			foreach (Rigidbody r in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<Rigidbody>().ToArray())
				r.transform.position = r.transform.position + r.velocity * Time.fixedDeltaTime;
			BoxCollider[] boxes = Boxes().ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) continue;
					Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
					bool overlap = true;
					for (int k = 0; k < 3; k++) overlap &= amin[k] < bmax[k] && bmin[k] < amax[k];
					if (!overlap) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Engine.Send(a.gameObject, "OnTriggerEnter", b, false);
					Engine.Send(b.gameObject, "OnTriggerEnter", a, false);
				}
			touching = now;
		}
	}
}
