// Stand-in for UnityEngine.Transform: parent/children and local values; the world position is the
// parents' positions plus the scaled local position (rotation is only held).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		/// <summary>
		/// Here rotation is always the same as localRotation, even under a rotated parent. In
		/// Unity, rotation is the world rotation combined with the parents' rotations.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		public Vector3 position
		{
			get
			{
				if (m_parent == null) return localPosition;
				Vector3 p = m_parent.position, s = m_parent.lossyScale;
				return new Vector3(p.x + localPosition.x * s.x, p.y + localPosition.y * s.y, p.z + localPosition.z * s.z);
			}
			set
			{
				if (m_parent == null) { localPosition = value; return; }
				Vector3 p = m_parent.position, s = m_parent.lossyScale;
				localPosition = new Vector3(Div(value.x - p.x, s.x), Div(value.y - p.y, s.y), Div(value.z - p.z, s.z));
			}
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = localScale;
				if (m_parent == null) return s;
				Vector3 ps = m_parent.lossyScale;
				return new Vector3(s.x * ps.x, s.y * ps.y, s.z * ps.z);
			}
		}

		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }
		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

		public void SetParent(Transform newParent) { SetParent(newParent, true); }
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == m_parent) return;
			GameObject go = gameObject;
			bool was = go.activeInHierarchy;
			Vector3 world = position, scale = lossyScale;
			if (m_parent != null) m_parent.m_children.Remove(this);
			else PlayerLoop.RemoveRoot(go);
			m_parent = newParent;
			if (newParent != null) newParent.m_children.Add(this);
			else if (!go.m_isAsset) PlayerLoop.AddRoot(go);
			if (worldPositionStays)
			{
				Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
				position = world;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			bool now = go.activeInHierarchy;
			if (!was && now) PlayerLoop.Activate(go);
			else if (was && !now) PlayerLoop.Deactivate(go);
		}

	}
}
