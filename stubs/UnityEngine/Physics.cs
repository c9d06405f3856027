// Stand-in for Unity's physics, without dynamics: nothing moves by itself (the host places bodies).
// Colliders are axis-aligned boxes for raycasts and for the trigger and collision messages that
// Host sends after each fixed step; a FixedJoint keeps its body at the offset it had.
namespace UnityEngine
{
	public enum ForceMode { Impulse }

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal abstract Vector3 Extents();
		internal abstract Vector3 Center();

		// Center and size are scaled by the object's own scale, not its parents'.
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.localScale, c = Center(), e = Extents();
			c = transform.position + new Vector3(c.x * s.x, c.y * s.y, c.z * s.z);
			e = new Vector3(e.x * s.x, e.y * s.y, e.z * s.z);
			min = c - e;
			max = c + e;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		internal override Vector3 Extents() { return size * 0.5f; }
		internal override Vector3 Center() { return center; }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override Vector3 Extents() { return new Vector3(radius, radius, radius); }
		internal override Vector3 Center() { return Vector3.zero; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;

		public void AddRelativeForce(float x, float y, float z, ForceMode mode)
		{
			velocity = velocity + new Vector3(x, y, z);
		}
	}

	public class FixedJoint : Component
	{
		private Rigidbody body;
		private Vector3 offset;

		public Rigidbody connectedBody
		{
			get { return body; }
			set
			{
				body = value;
				offset = transform.position - value.transform.position;
			}
		}

		internal void Hold()
		{
			if (body != null)
				transform.position = body.transform.position + offset;
		}
	}

	public struct JointSpring
	{
		public float spring, targetPosition;
	}

	public class HingeJoint : Component
	{
		public JointSpring spring;
	}

	public class Collision { }

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			foreach (Collider c in Host.Components(typeof(Collider)))
			{
				float t;
				if (c.enabled && Enter(ray, c, out t) && t <= distance)
				{
					distance = t;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}

		// The slab test: where the ray enters the collider's box, if it does from outside.
		private static bool Enter(Ray ray, Collider c, out float near)
		{
			Vector3 min, max;
			c.Bounds(out min, out max);
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z };
			float[] hi = { max.x, max.y, max.z };
			near = float.NegativeInfinity;
			float far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
						return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
			}
			return near <= far && near > 0f;
		}
	}
}
