// Stand-in for UnityEngine.Transform and Space: position, rotation and scale in a parent/child hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Vector3 localPos = Vector3.zero, scale = Vector3.one;
		internal Quaternion localRot = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Vector3 localScale
		{
			get { return scale; }
			set { scale = value; }
		}

		/// <summary>
		/// lossyScale is private in this stub; Unity's Transform exposes it as a public read-only
		/// property.
		/// </summary>
		Vector3 lossyScale
		{
			get { return (object)parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); }
		}

		static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }

		public Vector3 position
		{
			get
			{
				Transform p = parentTransform;
				return (object)p == null ? localPos : p.position + p.rotation * Vector3.Scale(p.lossyScale, localPos);
			}
			set
			{
				Transform p = parentTransform;
				localPos = (object)p == null ? value : Div(Inverse(p.rotation) * (value - p.position), p.lossyScale);
			}
		}

		public Quaternion rotation
		{
			get { return (object)parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = (object)parentTransform == null ? value : Inverse(parentTransform.rotation) * value; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 pos = position, lossy = lossyScale;
				Quaternion rot = rotation;
				SetParent(value);
				position = pos;
				rotation = rot;
				scale = (object)value == null ? lossy : Div(lossy, value.lossyScale);
			}
		}

		/// <summary>
		/// Unity's public SetParent keeps the world position by default. This internal one only
		/// relinks the child lists and leaves the local values as they are.
		/// </summary>
		internal void SetParent(Transform p)
		{
			if ((object)parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if ((object)p != null) p.children.Add(this);
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) localRot = localRot * q;
			else rotation = q * rotation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }

		public int childCount { get { return children.Count; } }

		public int GetChildCount() { return children.Count; }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
