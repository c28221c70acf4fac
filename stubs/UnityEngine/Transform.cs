// Stand-in for UnityEngine.Transform: hierarchy and local/world TRS math
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World }

	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_LocalPosition, m_LocalScale = Vector3.one;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
		public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
		public Vector3 localEulerAngles { set => m_LocalRotation = Quaternion.Euler(value); }

		public Vector3 position
		{
			get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
			set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
			set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right => rotation * Vector3.right;

		// keeps the world position, rotation and scale
		public Transform parent
		{
			get => m_Parent;
			set
			{
				if (value == m_Parent) return;
				Vector3 pos = position, scale = lossyScale;
				var rot = rotation;
				bool was = m_GameObject.activeInHierarchy;
				m_Parent?.m_Children.Remove(this);
				m_Parent = value;
				value?.m_Children.Add(this);
				position = pos; rotation = rot; m_LocalScale = value == null ? scale : Div(scale, value.lossyScale);
				if (was != m_GameObject.activeInHierarchy) Engine.Refresh(m_GameObject);
			}
		}

		/// <summary>
		/// Iterates a snapshot, so reparenting children mid-loop visits each one; Unity's live
		/// enumeration can skip some.
		/// </summary>
		public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();

		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

		public Vector3 TransformPoint(Vector3 p)
		{
			p = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
			return m_Parent == null ? p : m_Parent.TransformPoint(p);
		}
		public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_Parent != null) p = m_Parent.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition), m_LocalScale);
		}

		public Vector3 InverseTransformVector(Vector3 v)
		{
			if (m_Parent != null) v = m_Parent.InverseTransformVector(v);
			return Div(Quaternion.Inverse(m_LocalRotation) * v, m_LocalScale);
		}

		// in the object's own space
		public void Rotate(Vector3 eulers) => m_LocalRotation *= Quaternion.Euler(eulers);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

		// the game moves in world space only
		public void Translate(Vector3 translation, Space relativeTo) => position += translation;

		public void LookAt(Vector3 worldPosition)
		{
			var d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
		}
	}
}
