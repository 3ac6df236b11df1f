// Stand-in for Unity 4's Transform: a parent/child tree with local position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps a tree of transforms, each holding local position, rotation and scale; the world
	/// values are worked out on each read by walking up the parent chain, and the parent setter
	/// re-derives the local values so the world ones stay where they were.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		Transform m_Parent;
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;
		Vector3? m_EulerHint;

		public Transform parent
		{
			get { return m_Parent; }
			// A new parent that is this transform or one of its descendants is taken here with no
			// check, unlike Unity, which refuses such a parent.
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentKeepLocal(value);
				position = p;
				rotation = r;
				Vector3 ps = m_Parent == null ? Vector3.one : m_Parent.lossyScale;
				localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			}
		}
		internal void SetParentKeepLocal(Transform value)
		{
			if (m_Parent != null) m_Parent.children.Remove(this);
			m_Parent = value;
			if (value != null) value.children.Add(this);
			Engine.ParentChanged(gameObject);
		}
		/// A copy with no children, under a parent, for Instantiate.
		internal Transform CopyUnder(Transform parent)
		{
			Transform t = (Transform)ShallowCopy();
			t.children = new List<Transform>();
			t.m_Parent = parent;
			if (parent != null) parent.children.Add(t);
			return t;
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children) if (c.name == part) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; m_EulerHint = null; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles
		{
			get { return m_EulerHint ?? m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); m_EulerHint = value; }
		}

		public Vector3 lossyScale
		{
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		public Vector3 eulerAngles
		{
			get { return m_Parent == null ? localEulerAngles : rotation.eulerAngles; }
			set { if (m_Parent == null) localEulerAngles = value; else rotation = Quaternion.Euler(value); }
		}
		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition) { if (worldPosition != position) rotation = Quaternion.LookRotation(worldPosition - position); }
	}
}
