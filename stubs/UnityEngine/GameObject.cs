// Stand-in for the Unity engine: GameObject. Holds its components (the Transform first), its
// active flag, and drives Awake/OnEnable/OnDisable/OnDestroy as the object enters and leaves the
// active hierarchy. A placeholder GameObject stands for a prefab that the project does not ship:
// see Placeholder.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		static readonly List<GameObject> s_Roots = new List<GameObject>();

		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_IsAsset;          // a loaded prefab or asset: not in the scene, no life cycle
		internal bool m_IsPlaceholder;    // stands for a prefab or child that is not shipped
		internal bool m_IsBlank;          // made by a placeholder for a serialized reference
		internal bool m_DontDestroyOnLoad;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, components.Contains(typeof(RectTransform)))
		{
			foreach (Type t in components)
				if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
		}

		internal GameObject(string name, bool rectTransform, bool asset = false)
		{
			this.name = name;
			m_IsAsset = asset;
			m_Transform = rectTransform ? new RectTransform() : new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (!asset) s_Roots.Add(this);
		}

		public Transform transform { get { return m_Transform; } }

		public GameObject gameObject { get { return this; } }

		/// <summary>
		/// Any number is accepted as a layer, unlike Unity, which rejects values outside 0 to 31.
		/// </summary>
		public int layer { get; set; }

		/// <summary>
		/// Any string is taken as a tag here, unlike Unity, where setting a tag that is not defined
		/// in the project throws.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed || !m_ActiveSelf) return false;
				Transform p = m_Transform.m_Parent;
				return p == null ? !m_IsAsset : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			// A destroyed object silently ignores the call here, unlike Unity, which throws a
			// MissingReferenceException when SetActive is called on a destroyed GameObject.
			if (m_Destroyed || value == m_ActiveSelf) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			HierarchyActivationChanged(was);
		}

		// After anything that can change activeInHierarchy (SetActive, a new parent, Instantiate):
		// sends the life-cycle calls to this object and to the children that follow its state.
		internal void HierarchyActivationChanged(bool wasActive)
		{
			bool now = activeInHierarchy;
			if (now != wasActive) Propagate(this, now);
		}

		static void Propagate(GameObject go, bool nowActive)
		{
			foreach (Component c in go.m_Components.ToList())
			{
				if (nowActive) c.OnBecameActive();
				else c.OnBecameInactive();
			}
			foreach (Transform child in go.m_Transform.m_Children.ToList())
				if (child.gameObject.m_ActiveSelf) Propagate(child.gameObject, nowActive);
		}

		// Active as a query sees it: a loaded prefab counts as if it stood in the scene.
		internal bool ActiveForQuery
		{
			get
			{
				if (m_Destroyed || !m_ActiveSelf) return false;
				Transform p = m_Transform.m_Parent;
				return p == null || p.gameObject.ActiveForQuery;
			}
		}

		internal IEnumerable<GameObject> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform child in m_Transform.m_Children.ToList())
				foreach (GameObject go in child.gameObject.SelfAndDescendants())
					yield return go;
		}

		internal static void SetRoot(GameObject go, bool isRoot)
		{
			if (go.m_IsAsset) return;
			s_Roots.Remove(go);
			if (isRoot && !go.m_Destroyed) s_Roots.Add(go);
		}

		// Every GameObject in the scene, roots in creation order, each followed by its children.
		internal static IEnumerable<GameObject> AllInScene()
		{
			foreach (GameObject root in s_Roots.ToList())
				foreach (GameObject go in root.SelfAndDescendants())
					yield return go;
		}

		internal static List<GameObject> Roots() { return s_Roots.ToList(); }

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string rootName = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject root in s_Roots.ToList())
				{
					if (root.name != rootName || !root.activeInHierarchy) continue;
					if (slash < 0) return root;
					Transform t = root.transform.FindExisting(path.Substring(slash + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return AllInScene().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return null;
			if (componentType == typeof(RectTransform))
			{
				if (!(m_Transform is RectTransform)) m_Transform.ReplaceWithRectTransform();
				return m_Transform;
			}
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponentNoPlaceholder(req.m_Type) == null) AddComponent(req.m_Type);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (m_IsPlaceholder) Placeholder.FillReferences(c);
			if (activeInHierarchy) Placeholder.Wake(c);
			return c;
		}

		internal Component GetComponentNoPlaceholder(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			Component c = GetComponentNoPlaceholder(type);
			// Unlike Unity, where GetComponent never adds anything, a placeholder that lacks a
			// concrete component type gets one added through AddComponent, with its references
			// filled and woken if active, so the caller gets a component instead of null.
			if (c == null && m_IsPlaceholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
				c = AddComponent(type);
			return c;
		}

		public T[] GetComponents<T>()
		{
			return m_Components.Where(c => c is T && !c.m_Destroyed).Cast<T>().ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			foreach (GameObject go in SelfAndDescendants())
			{
				if (!includeInactive && !go.ActiveForQuery) continue;
				Component c = go.GetComponentNoPlaceholder(typeof(T));
				if (c != null) return (T)(object)c;
			}
			return m_IsPlaceholder ? GetComponent<T>() : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
		}

		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			foreach (GameObject go in SelfAndDescendants())
			{
				if (!includeInactive && !go.ActiveForQuery) continue;
				found.AddRange(go.m_Components.Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed));
			}
			return found.ToArray();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (GameObject go in SelfAndDescendants().ToList())
				if (go.activeInHierarchy) received |= Messages.Send(go, methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		internal override void DestroyNow()
		{
			if (m_Destroyed) return;
			foreach (GameObject go in SelfAndDescendants().Reverse().ToList())
				foreach (Component c in go.m_Components.ToList()) c.OnBecameInactive();
			foreach (GameObject go in SelfAndDescendants().Reverse().ToList())
			{
				foreach (Component c in go.m_Components.ToList()) c.Dispose();
				go.m_Destroyed = true;
			}
			if (m_Transform.m_Parent != null) m_Transform.m_Parent.m_Children.Remove(m_Transform);
			s_Roots.Remove(this);
		}

		internal void RemoveComponent(Component c)
		{
			m_Components.Remove(c);
		}
	}
}
