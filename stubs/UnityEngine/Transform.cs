// Stand-in for the Unity engine: Transform, the hierarchy (parent, ordered children, Find by path)
// and the local and world position, rotation and scale. A placeholder's Find makes the asked child
// when it is missing (see Placeholder).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[System.NonSerialized] internal Transform m_Parent;
		[System.NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }

		public int childCount { get { return m_Children.Count; } }

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		Vector3 TransformPoint(Vector3 local) { return position + rotation * Vector3.Scale(lossyScale, local); }

		Vector3 InverseTransformPoint(Vector3 world)
		{
			Vector3 s = lossyScale;
			Vector3 v = Quaternion.Inverse(rotation) * (world - position);
			return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			m_LocalRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == (object)m_Parent || p == (object)this) return;
			GameObject go = gameObject;
			bool wasActive = go.activeInHierarchy;
			Vector3 worldPos = position;
			Quaternion worldRot = rotation;
			Vector3 worldScale = lossyScale;
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = p;
			if (p != null) p.m_Children.Add(this);
			GameObject.SetRoot(go, p == null);
			if (worldPositionStays)
			{
				rotation = worldRot;
				position = worldPos;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				m_LocalScale = new Vector3(ps.x == 0f ? 0f : worldScale.x / ps.x, ps.y == 0f ? 0f : worldScale.y / ps.y, ps.z == 0f ? 0f : worldScale.z / ps.z);
			}
			go.HierarchyActivationChanged(wasActive);
		}

		/// <summary>
		/// An index out of range throws the List's ArgumentOutOfRangeException here, where Unity
		/// throws a UnityException saying the Transform child is out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return m_Children[index]; }

		/// <summary>
		/// For a root, GetSiblingIndex always gives 0 in this stub and SetSiblingIndex does
		/// nothing, whereas Unity keeps root objects in an order in their scene, with an index each
		/// that both methods use.
		/// </summary>
		public int GetSiblingIndex() { return m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this); }

		public void SetSiblingIndex(int index)
		{
			if (m_Parent == null) return;
			List<Transform> siblings = m_Parent.m_Children;
			siblings.Remove(this);
			siblings.Insert(index < 0 ? 0 : index > siblings.Count ? siblings.Count : index, this);
		}

		public void SetAsFirstSibling() { SetSiblingIndex(0); }

		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		// Find by a path of child names ("a/b/c"), inactive children included.
		public Transform Find(string n)
		{
			Transform found = FindExisting(n);
			if (found == null && gameObject.m_IsPlaceholder) found = Placeholder.MakePath(this, n);
			return found;
		}

		public Transform FindChild(string n) { return Find(n); }

		internal Transform FindExisting(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				if (part == "..") { t = t.m_Parent; if (t == null) return null; continue; }
				Transform next = null;
				foreach (Transform child in t.m_Children)
					if (child.name == part) { next = child; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		/// <summary>
		/// This enumerates a copy of the children taken when the loop starts, so reparenting or
		/// destroying children inside a foreach still visits each original child once; Unity's
		/// enumerator reads the live child list by index and can skip children that move.
		/// </summary>
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		// AddComponent<RectTransform> on a plain Transform: the RectTransform takes its place.
		internal void ReplaceWithRectTransform()
		{
			RectTransform rt = new RectTransform { m_GameObject = m_GameObject, m_Parent = m_Parent };
			rt.m_LocalPosition = m_LocalPosition;
			rt.m_LocalRotation = m_LocalRotation;
			rt.m_LocalScale = m_LocalScale;
			rt.m_Children.AddRange(m_Children);
			foreach (Transform child in m_Children) child.m_Parent = rt;
			if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = rt;
			m_GameObject.m_Components[m_GameObject.m_Components.IndexOf(this)] = rt;
			m_GameObject.m_Transform = rt;
			m_Destroyed = true;
		}

		internal override void Dispose()
		{
			m_Destroyed = true;
		}
	}
}
