// Stand-in for the Unity engine: blank placeholders for the art and prefabs that the project does
// not ship. A placeholder GameObject stands for a prefab: its Transform.Find makes the asked child
// when it is missing, its GetComponent adds the asked component when it is missing, and the null
// serialized references of its components (public or [SerializeField] fields of engine object
// types) are filled with blank objects, and those of serialized plain classes with new ones, as the
// prefab would have filled them. Arrays and lists that the code leaves null are empty, as in a loaded
// prefab; nothing is put in them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Placeholder
	{
		const int MaxDepth = 3;
		[ThreadStatic] static int s_Depth;

		// A blank prefab: a loaded asset, not in the scene, until it is instantiated.
		public static GameObject Prefab(string name)
		{
			return new GameObject(name, true, true) { m_IsPlaceholder = true };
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
			if (s_Depth >= MaxDepth) return;
			s_Depth++;
			try
			{
				for (Type t = c.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
						if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
						if (!ReferenceEquals(f.GetValue(c), null)) continue;
						if (!typeof(Object).IsAssignableFrom(f.FieldType))
						{
							// A serialized plain class (an AnimationCurve, a [Serializable] class) is never null in a prefab.
							if (Cloner.IsSerializableClass(f.FieldType)) f.SetValue(c, Activator.CreateInstance(f.FieldType, true));
							// Nor is a script's serialized array or list: it is empty (the engine's own
							// components keep theirs as they make them).
							else if (!Cloner.IsStandIn(t) && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) && Cloner.Serializable(f.FieldType))
								f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
							continue;
						}
						Object blank = Blank(c, f.FieldType, f.Name);
						if (!ReferenceEquals(blank, null)) f.SetValue(c, blank);
					}
			}
			finally { s_Depth--; }
		}

		static Object Blank(Component owner, Type type, string name)
		{
			if (type == typeof(GameObject)) return Child(owner.transform, name);
			if (type == typeof(Transform) || type == typeof(RectTransform)) return Child(owner.transform, name).transform;
			if (typeof(Component).IsAssignableFrom(type))
				return type.IsAbstract ? null : Child(owner.transform, name).GetComponent(type);
			return Asset(type, name);
		}
	}
}
