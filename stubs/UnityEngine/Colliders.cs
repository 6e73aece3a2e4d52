// Stand-in for UnityEngine.Collider, BoxCollider and CharacterController: axis-aligned boxes.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		protected virtual Vector3 BoxCenter { get { return Vector3.zero; } }
		protected virtual Vector3 BoxSize { get { return Vector3.one; } }

		/// <summary>
		/// Boxes ignore rotation and stay axis-aligned, and a plain Collider is a unit cube,
		/// whereas Unity rotates them and gives each collider type its own shape.
		/// </summary>
		internal void GetBox(Vector3 position, out Vector3 min, out Vector3 max)
		{
			Vector3 scale = transform.localScale;
			for (Transform t = transform.parent; t != null; t = t.parent) scale = Vector3.Scale(scale, t.localScale);
			Vector3 c = position + Vector3.Scale(BoxCenter, scale);
			Vector3 h = Vector3.Scale(BoxSize, scale) / 2f;
			h = new Vector3(System.Math.Abs(h.x), System.Math.Abs(h.y), System.Math.Abs(h.z));
			min = c - h;
			max = c + h;
		}

		internal void GetBox(out Vector3 min, out Vector3 max)
		{
			GetBox(transform.position, out min, out max);
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 a0, a1, b0, b1;
			GetBox(out a0, out a1);
			other.GetBox(out b0, out b1);
			return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		protected override Vector3 BoxCenter { get { return center; } }
		protected override Vector3 BoxSize { get { return size; } }
	}

	public class CharacterController : Collider
	{
		public bool isGrounded;
		public Vector3 velocity;

		/// <summary>
		/// Only downward motion is checked, by landing on box tops. Sideways and upward moves pass
		/// through colliders, unlike Unity's capsule, which is blocked in every direction.
		/// </summary>
		public void Move(Vector3 motion)
		{
			if (!enabled) return;
			Vector3 start = transform.position;
			Vector3 target = start + motion;
			isGrounded = false;
			if (motion.y < 0f)
			{
				Vector3 min0, max0, min1, max1;
				GetBox(start, out min0, out max0);
				GetBox(target, out min1, out max1);
				float best = float.NegativeInfinity;
				foreach (Collider c in Engine.Components<Collider>())
				{
					if (!c.enabled || c.isTrigger || c.gameObject == gameObject) continue;
					Vector3 b0, b1;
					c.GetBox(out b0, out b1);
					bool above = b1.y <= min0.y + 1e-4f && b1.y > min1.y;
					if (above && min1.x < b1.x && b0.x < max1.x && min1.z < b1.z && b0.z < max1.z && b1.y > best) best = b1.y;
				}
				if (best > float.NegativeInfinity)
				{
					target.y += best - min1.y;
					isGrounded = true;
				}
			}
			transform.position = target;
			velocity = Time.deltaTime > 0f ? (target - start) / Time.deltaTime : Vector3.zero;
		}
	}
}
