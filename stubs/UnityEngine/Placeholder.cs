// Stand-in for the Unity engine: blank placeholders for the art and prefabs that the project does
// not ship. A placeholder GameObject stands for a prefab: its Transform.Find makes the asked child
// when it is missing, its GetComponent adds the asked component when it is missing, and the null
// serialized references of its components (public or [SerializeField] fields of engine object
// types) are filled with blank objects, and those of serialized plain classes (events included) with
// new ones whose own references are filled too, as the prefab would have filled them. Arrays and lists that the code leaves null are empty, as in a loaded
// prefab; nothing is put in them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Placeholder
	{
		const int MaxDepth = 3;
		const int MaxNesting = 10;   // the engine's limit on serialized plain classes within each other
		[ThreadStatic] static int s_Depth;
		[ThreadStatic] static List<Component> s_Deferred;

		// A blank prefab: a loaded asset, not in the scene, until it is instantiated.
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name, true, true) { m_IsPlaceholder = true };
			// What the prefab's content sets is set before the rest is filled.
			List<Component> deferred = s_Deferred;
			s_Deferred = new List<Component>();
			List<Component> added;
			try { PrefabContent.Apply(prefab); }
			finally { added = s_Deferred; s_Deferred = deferred; }
			foreach (Component c in added) FillReferences(c);
			return prefab;
		}

		// A blank asset of the asked type: a placeholder prefab, or its component, or an empty object.
		public static Object Asset(Type type, string name)
		{
			if (type == null || type == typeof(Object) || type == typeof(GameObject)) return Prefab(name);
			if (typeof(Component).IsAssignableFrom(type)) return Prefab(name).GetComponent(type);
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			Object blank = typeof(ScriptableObject).IsAssignableFrom(type)
				? ScriptableObject.CreateInstance(type)
				: (Object)Activator.CreateInstance(type, true);
			blank.name = name;
			return blank;
		}

		static GameObject Child(Transform parent, string name)
		{
			GameObject go = new GameObject(name, true, true) { m_IsPlaceholder = true };
			go.m_Transform.m_Parent = parent;
			parent.m_Children.Add(go.m_Transform);
			go.m_IsAsset = false;
			go.HierarchyActivationChanged(false);
			return go;
		}

		// Transform.Find on a placeholder: the missing steps of the path are made.
		internal static Transform MakePath(Transform from, string path)
		{
			Transform t = from;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				t = t.FindExisting(part) ?? Child(t, part).m_Transform;
			}
			return t;
		}

		internal static void FillReferences(Component c)
		{
			if (s_Deferred != null) { s_Deferred.Add(c); return; }
			s_Depth++;
			try { FillFields(c, c, c.GetType(), 0); }
			finally { s_Depth--; }
		}

		// A component woken while a fill is open loads and fills what it needs as a load of its own.
		internal static void Wake(Component c)
		{
			int depth = s_Depth;
			s_Depth = 0;
			try { c.OnBecameActive(); }
			finally { s_Depth = depth; }
		}

		// The serialized fields of a component, or of a serialized plain class that it holds (an
		// event, a [Serializable] class of the game's), whose own references are filled the same way.
		static void FillFields(Component owner, object target, Type type, int nesting)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					object value = f.GetValue(target);
					if (!typeof(Object).IsAssignableFrom(f.FieldType))
					{
						// A serialized plain class (an AnimationCurve, an event, a [Serializable] class) is never null in a prefab.
						if (value == null && Cloner.IsSerializableClass(f.FieldType)) f.SetValue(target, value = Activator.CreateInstance(f.FieldType, true));
						// Nor is a script's serialized array or list: it is empty (the engine's own
						// components keep theirs as they make them).
						else if (value == null && !Cloner.IsStandIn(t) && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) && Cloner.Serializable(f.FieldType))
							f.SetValue(target, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
						if (value != null && nesting < MaxNesting && !Cloner.IsStandIn(value.GetType()) && Cloner.IsSerializableClass(value.GetType()))
							FillFields(owner, value, value.GetType(), nesting + 1);
						continue;
					}
					if (!ReferenceEquals(value, null) || s_Depth > MaxDepth) continue;
					Object blank = Blank(owner, f.FieldType, f.Name);
					if (!ReferenceEquals(blank, null)) f.SetValue(target, blank);
				}
		}

		static Object Blank(Component owner, Type type, string name)
		{
			if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) return Asset(type, name);
			// The object of the field's name that the prefab's content made is the one it refers to.
			Transform named = owner.transform.FindExisting(name);
			GameObject go = named != null && !named.gameObject.m_IsBlank && named.m_Parent == owner.transform ? named.gameObject : null;
			if (go == null && typeof(Component).IsAssignableFrom(type) && !Cloner.IsStandIn(type))
			{
				// A script that refers to a script of its prefab's parts above it (the screen that holds
				// it) is linked to that one.
				for (Transform t = owner.transform; t != null; t = t.m_Parent)
					foreach (Component c in t.gameObject.m_Components)
						if (c != owner && !c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			}
			if (go == null)
			{
				if (type.IsAbstract) return null;
				go = Child(owner.transform, name);
				go.m_IsBlank = true;
			}
			if (type == typeof(GameObject)) return go;
			if (type == typeof(Transform) || type == typeof(RectTransform)) return go.transform;
			return type.IsAbstract ? go.GetComponentNoPlaceholder(type) : go.GetComponent(type);
		}

	}
}
