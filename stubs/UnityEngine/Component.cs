// Stand-in for the Unity engine: Component, the base of everything attached to a GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }

		public Transform transform { get { return m_GameObject == null ? null : m_GameObject.transform; } }

		public override string name
		{
			get { return m_GameObject == null ? base.name : m_GameObject.name; }
			set { if (m_GameObject == null) base.name = value; else m_GameObject.name = value; }
		}

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }

		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }

		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }

		public T GetComponentInParent<T>()
		{
			// Walks up through every parent whether or not it is active, unlike Unity, whose
			// overload without includeInactive matches only components on active GameObjects. It
			// also never adds a component to a placeholder the way GameObject.GetComponent does.
			for (Transform t = transform; t != null; t = t.parent)
			{
				Component c = t.gameObject.GetComponentNoPlaceholder(typeof(T));
				if (c != null) return (T)(object)c;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		public Component[] GetComponentsInChildren(Type type) { return m_GameObject.GetComponentsInChildren(type, false); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			m_GameObject.SendMessage(methodName, value, options);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			m_GameObject.BroadcastMessage(methodName, parameter, options);
		}

		// The life cycle as the GameObject drives it; scripts (MonoBehaviour) turn these into messages.
		internal virtual void OnBecameActive() { }

		internal virtual void OnBecameInactive() { }

		internal virtual void Dispose() { m_Destroyed = true; }

		internal override void DestroyNow()
		{
			if (m_Destroyed) return;
			if (this is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + name + "'.");
				return;
			}
			OnBecameInactive();
			Dispose();
			m_GameObject?.RemoveComponent(this);
		}
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (m_GameObject != null && m_GameObject.activeInHierarchy) EnabledChanged(value);
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }

		internal virtual void EnabledChanged(bool nowEnabled) { }
	}
}
