// Stand-in for the Unity engine: what Object.Instantiate copies. A GameObject is copied with its
// whole hierarchy; each component gets its serialized fields (public or [SerializeField], not
// [NonSerialized], of a type the engine serializes), with references into the copied hierarchy
// pointing at the copies. Then the copy enters the scene and gets Awake and OnEnable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const int MaxDepth = 10;

		internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return original.CloneObject();

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyHierarchy(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c) CopyFields(c, pair.Value, c.GetType(), map, 0);
			root.name = source.name + "(Clone)";
			root.m_IsAsset = false;
			if (parent != null)
			{
				Vector3 worldPos = source.transform.position;
				root.m_Transform.m_Parent = parent;
				parent.m_Children.Add(root.m_Transform);
				if (worldPositionStays) root.transform.position = worldPos;
			}
			else GameObject.SetRoot(root, true);
			root.HierarchyActivationChanged(false);
			return map[original];
		}

		static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, source.m_Transform is RectTransform, true)
			{
				m_ActiveSelf = source.m_ActiveSelf,
				m_IsPlaceholder = source.m_IsPlaceholder,
				m_IsBlank = source.m_IsBlank,
				layer = source.layer,
				tag = source.tag,
			};
			map[source] = copy;
			map[source.m_Transform] = copy.m_Transform;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.m_GameObject = copy;
				copy.m_Components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.m_Transform.m_Children)
			{
				GameObject childCopy = CopyHierarchy(child.gameObject, map);
				childCopy.m_Transform.m_Parent = copy.m_Transform;
				copy.m_Transform.m_Children.Add(childCopy.m_Transform);
				childCopy.m_IsAsset = false;
			}
			return copy;
		}

		internal static bool IsStandIn(Type t)
		{
			string assembly = t.Assembly.GetName().Name;
			return assembly == "UnityEngine" || assembly == "Plugins";
		}

		static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				bool standIn = IsStandIn(t);
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0 || !Serializable(f.FieldType)) continue;
					if (!standIn && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					object value = f.GetValue(source);
					// A serialized plain class is read into the instance that the constructor made,
					// which keeps what is not serialized (its delegates).
					object made = f.GetValue(target);
					if (value != null && made != null && made.GetType() == value.GetType() && IsSerializableClass(f.FieldType) && depth < MaxDepth)
					{
						CopyFields(value, made, made.GetType(), map, depth + 1);
						continue;
					}
					// The engine's serializer never leaves a serialized plain class null.
					if (value == null && IsSerializableClass(f.FieldType)) value = Activator.CreateInstance(f.FieldType, true);
					f.SetValue(target, Copy(value, map, depth));
				}
			}
		}

		internal static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer) return false;
			// Only rank-one arrays count here, but an array or List whose element is itself an
			// array or List still passes through the recursive check. So the clone copies nested
			// collections such as List<int[]>, unlike Unity, whose serializer skips such a field
			// and leaves the copy with what its constructor made.
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.Assembly == typeof(object).Assembly || t.IsAbstract || t.IsInterface) return false;
			return IsStandIn(t) && t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
		}

		// A class that the engine serializes by value and that can be made empty: not an array or list.
		internal static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsArray && !typeof(Object).IsAssignableFrom(t) && t != typeof(string)
				&& !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				&& Serializable(t) && t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null;
		}

		static object Copy(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string) return value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map, depth), i);
				return copy;
			}
			if (value is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in list) copy.Add(Copy(item, map, depth));
				return copy;
			}
			if (t.IsValueType && IsStandIn(t)) return value;
			if (depth >= MaxDepth) return null;
			object result = t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true)
				: RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(value, result, t, map, depth + 1);
			return result;
		}
	}
}
