// Stand-in for Unity's physics: colliders as world boxes (after position, rotation and scale),
// raycasts against them, and OnTriggerEnter when a pair with a trigger begins to overlap.
// No forces are simulated; a Rigidbody only holds its velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		/// <summary>The collider's box in its own space, before the transform.</summary>
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }

		public Bounds bounds { get { return WorldBox(transform, center, LocalSize); } }

		internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
		{
			Vector3[] corners = new Vector3[8];
			for (int i = 0; i < 8; i++)
			{
				Vector3 c = center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				corners[i] = t.TransformPoint(c);
			}
			return Bounds.Around(corners);
		}

		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			Collider c = (Collider)clone;
			c.enabled = enabled;
			c.isTrigger = isTrigger;
			c.center = center;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override Vector3 LocalSize { get { return size; } }

		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			base.CopyTo(clone, remap);
			((BoxCollider)clone).size = size;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override Vector3 LocalSize { get { return Vector3.one * radius * 2; } }

		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			base.CopyTo(clone, remap);
			((SphereCollider)clone).radius = radius;
		}
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2;
		/// <summary>The capsule's axis: 0 x, 1 y, 2 z.</summary>
		public int direction = 1;

		internal override Vector3 LocalSize
		{
			get
			{
				float d = radius * 2, h = Math.Max(height, d);
				return new Vector3(direction == 0 ? h : d, direction == 1 ? h : d, direction == 2 ? h : d);
			}
		}

		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			base.CopyTo(clone, remap);
			CapsuleCollider c = (CapsuleCollider)clone;
			c.radius = radius;
			c.height = height;
			c.direction = direction;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public static class Physics
	{
		static readonly HashSet<int> ignored = new HashSet<int>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		internal static void Reset()
		{
			ignored.Clear();
			touching.Clear();
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			int key = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
			if (ignore) ignored.Add(key); else ignored.Remove(key);
		}

		static bool Ignored(int layer1, int layer2)
		{
			return ignored.Contains(Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2));
		}

		static IEnumerable<Collider> Colliders()
		{
			return Host.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}

		/// <summary>The nearest collider on a layer of the mask that the ray enters within distance; one holding the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (Collider c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				Bounds b = c.bounds;
				if (b.Contains(origin))
				{
					continue;
				}
				float near = 0, far = float.PositiveInfinity;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
					float d = axis == 0 ? dir.x : axis == 1 ? dir.y : dir.z;
					float lo = axis == 0 ? b.min.x : axis == 1 ? b.min.y : b.min.z;
					float hi = axis == 0 ? b.max.x : axis == 1 ? b.max.y : b.max.z;
					if (Math.Abs(d) < 1e-9f)
					{
						miss = o < lo || o > hi;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (!miss && near <= distance && near < best)
				{
					best = near;
					hitInfo = new RaycastHit { collider = c, point = origin + dir * near, distance = near };
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>Sends OnTriggerEnter to both sides of each pair, one a trigger, that began to overlap this frame.</summary>
		internal static void SendTriggers()
		{
			Collider[] all = Colliders().ToArray();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			List<Tuple<Collider, Collider>> entered = new List<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Length; i++)
			{
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					// No Rigidbody is required for the pair, unlike Unity, which sends trigger
					// events only when at least one of the two colliders has a Rigidbody attached.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && !Ignored(a.gameObject.layer, b.gameObject.layer)
						&& a.bounds.Intersects(b.bounds))
					{
						Tuple<Collider, Collider> pair = Tuple.Create(a, b);
						now.Add(pair);
						if (!touching.Contains(pair))
						{
							entered.Add(pair);
						}
					}
				}
			}
			touching = now;
			foreach (Tuple<Collider, Collider> pair in entered)
			{
				Enter(pair.Item1, pair.Item2);
				Enter(pair.Item2, pair.Item1);
			}
		}

		static void Enter(Collider self, Collider other)
		{
			if (self && other && self.gameObject.activeInHierarchy)
			{
				foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
				{
					// Disabled behaviours are skipped here, unlike Unity, which also sends trigger
					// messages to disabled MonoBehaviours.
					if (b.enabled)
					{
						Host.Call(b, "OnTriggerEnter", other);
					}
				}
			}
		}
	}
}
