// Stand-in for the Unity engine: what a prefab holds beyond its blank placeholder. The project ships
// no engine prefabs; where the game's code needs what only a prefab holds (a value that the code
// reads and never sets, a list's cell, a button's call, the cells of a serialized array), that is
// written once in <dataPath>/Prefabs/<prefab name>.json and applied when a placeholder prefab of that
// name is loaded:
//   { "objects": [ { "path": "A/B", "active": false, "Text": { "text": "0" },
//                    "Button": { "onClick": [ { "target": "", "method": "OnClick", "argument": "A/B" } ] } } ] }
// Each entry names an object by its path under the prefab's root ("" is the root), whether it is
// active, and components by their type's name with the values of their serialized fields or
// properties (an array of such values for as many components of that type, in order): numbers,
// strings, enum names, an object's path for a GameObject, Transform or component, a name for an
// asset (a blank one of that name), arrays, nested objects, and for an event its persistent calls
// (a method of the target object's components, with an object argument).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
	internal static class PrefabContent
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

		internal static void Apply(GameObject root)
		{
			string file = Path.Combine(Application.dataPath, "Prefabs", root.name + ".json");
			if (!File.Exists(file)) return;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
			{
				List<JsonElement> entries = doc.RootElement.GetProperty("objects").EnumerateArray().ToList();
				// The objects and their components first, so that any value may refer to any of them.
				foreach (JsonElement entry in entries)
				{
					GameObject go = Find(root, entry.GetProperty("path").GetString());
					foreach (JsonProperty p in entry.EnumerateObject())
						if (p.Name != "path" && p.Name != "active") Components(go, p);
				}
				foreach (JsonElement entry in entries)
				{
					GameObject go = Find(root, entry.GetProperty("path").GetString());
					foreach (JsonProperty p in entry.EnumerateObject())
					{
						if (p.Name == "path") continue;
						if (p.Name == "active") { go.m_ActiveSelf = p.Value.GetBoolean(); continue; }
						List<Component> components = Components(go, p);
						for (int i = 0; i < components.Count; i++)
							SetMembers(root, components[i], p.Value.ValueKind == JsonValueKind.Array ? p.Value[i] : p.Value);
					}
				}
			}
		}

		static GameObject Find(GameObject root, string path)
		{
			return string.IsNullOrEmpty(path) ? root : Placeholder.MakePath(root.transform, path).gameObject;
		}

		// The components of a type that an entry names: one, or as many as the array of their values.
		static List<Component> Components(GameObject go, JsonProperty p)
		{
			Type type = ComponentType(p.Name);
			List<Component> components = go.m_Components.Where(c => c.GetType() == type && !c.m_Destroyed).ToList();
			int count = p.Value.ValueKind == JsonValueKind.Array ? p.Value.GetArrayLength() : 1;
			while (components.Count < count) components.Add(go.AddComponent(type));
			return components.GetRange(0, count);
		}

		static Type ComponentType(string name)
		{
			if (s_Types.TryGetValue(name, out Type type)) return type;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = a.GetType(name, false) ?? a.GetType("UnityEngine." + name, false) ?? a.GetType("UnityEngine.UI." + name, false);
				if (type != null && typeof(Component).IsAssignableFrom(type)) return s_Types[name] = type;
			}
			throw new InvalidDataException("prefab content names an unknown component: " + name);
		}

		static void SetMembers(GameObject root, object target, JsonElement values)
		{
			foreach (JsonProperty p in values.EnumerateObject())
			{
				FieldInfo f = null;
				PropertyInfo prop = null;
				for (Type t = target.GetType(); t != null && f == null && prop == null; t = t.BaseType)
				{
					f = t.GetField(p.Name, Members | BindingFlags.DeclaredOnly);
					if (f == null) prop = t.GetProperty(p.Name, Members | BindingFlags.DeclaredOnly);
				}
				if (f == null && prop == null) throw new InvalidDataException(target.GetType().Name + " has no member " + p.Name);
				Type type = f != null ? f.FieldType : prop.PropertyType;
				object current = f != null ? f.GetValue(target) : prop.GetValue(target);
				object value = Value(root, type, current, p.Value);
				if (f != null) f.SetValue(target, value);
				else if (prop.CanWrite) prop.SetValue(target, value);
			}
		}

		static object Value(GameObject root, Type type, object current, JsonElement json)
		{
			if (json.ValueKind == JsonValueKind.Null) return null;
			if (typeof(UnityEventBase).IsAssignableFrom(type))
			{
				UnityEventBase e = (UnityEventBase)(current ?? Activator.CreateInstance(type, true));
				foreach (JsonElement call in json.EnumerateArray())
				{
					GameObject target = Find(root, call.GetProperty("target").GetString());
					string method = call.GetProperty("method").GetString();
					Component owner = target.m_Components.FirstOrDefault(c => c.GetType().GetMethod(method, Members) != null);
					if (owner == null) throw new InvalidDataException(target.name + " has no component with " + method);
					Object argument = call.TryGetProperty("argument", out JsonElement a) ? Find(root, a.GetString()) : null;
					e.AddPersistentCall(owner, method, argument);
				}
				return e;
			}
			if (type == typeof(GameObject)) return Find(root, json.GetString());
			if (typeof(Component).IsAssignableFrom(type)) return Find(root, json.GetString()).GetComponent(type);
			if (typeof(Object).IsAssignableFrom(type)) return Placeholder.Asset(type, json.GetString());
			if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				List<JsonElement> items = json.EnumerateArray().ToList();
				IList list = type.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < items.Count; i++)
				{
					object item = Value(root, element, null, items[i]);
					if (type.IsArray) list[i] = item;
					else list.Add(item);
				}
				return list;
			}
			if (type.IsEnum) return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString()) : Enum.ToObject(type, json.GetInt64());
			if (type == typeof(string)) return json.GetString();
			if (type.IsPrimitive) return Convert.ChangeType(json.ValueKind == JsonValueKind.True || json.ValueKind == JsonValueKind.False ? json.GetBoolean() : json.GetDouble(), type);
			// A serialized class or struct: its own members.
			object made = current ?? Activator.CreateInstance(type, true);
			SetMembers(root, made, json);
			return made;
		}
	}
}
