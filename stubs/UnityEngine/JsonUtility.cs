// Stand-in for the Unity engine: JsonUtility, with the engine serializer's rules: the fields that
// it serializes are public or [SerializeField] instance fields, not [NonSerialized] or readonly,
// of the types it handles (numbers, bool, string, enums as numbers, one-dimensional arrays and
// List<T> of those, [Serializable] classes and structs, the engine's own structs); properties and
// dictionaries are left out. ToJson writes a null string as "", a null array or list as [] and a
// null nested object with its default fields; FromJson leaves a field that the JSON does not name
// as the type's constructor left it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		const int MaxDepth = 10;
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static string ToJson(object obj)
		{
			if (obj == null) return "";
			Type type = obj.GetType();
			MemoryStream stream = new MemoryStream();
			using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			{
				if (type.IsPrimitive || type == typeof(string) || type.IsEnum || IsCollection(type))
				{
					w.WriteStartObject();
					w.WriteEndObject();
				}
				else WriteObject(w, obj, type, 0);
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

		static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsPrimitive || type == typeof(string) || type.IsEnum || IsCollection(type) || typeof(Object).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
				throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
			using (JsonDocument doc = Parse(json))
			{
				if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
				object result = New(type);
				ReadObject(result, type, doc.RootElement, 0);
				return result;
			}
		}

		// Fills an existing object (a ScriptableObject or MonoBehaviour too) from the JSON; a field
		// that the JSON does not name keeps its value.
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
			if (string.IsNullOrEmpty(json)) return;
			using (JsonDocument doc = Parse(json))
			{
				if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
				ReadObject(objectToOverwrite, objectToOverwrite.GetType(), doc.RootElement, 0);
			}
		}

		static JsonDocument Parse(string json)
		{
			try { return JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true }); }
			catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
		}

		// --- which fields ---

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			List<Type> chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType) && t != typeof(Object)
				&& t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
				chain.Insert(0, t);
			foreach (Type t in chain)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (Supported(f.FieldType, true)) yield return f;
				}
		}

		static bool Supported(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return t != typeof(IntPtr) && t != typeof(UIntPtr);
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (IsCollection(t)) return allowCollection && Supported(ElementType(t), false);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsPointer || t.IsGenericTypeDefinition) return false;
			if (t.Assembly == typeof(object).Assembly) return false;
			if (t.IsValueType && t.Assembly == typeof(JsonUtility).Assembly) return true;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static bool IsCollection(Type t)
		{
			return t.IsArray && t.GetArrayRank() == 1 || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		static Type ElementType(Type t) { return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0]; }

		static object New(Type t)
		{
			if (t.IsValueType) return Activator.CreateInstance(t);
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true)
				: RuntimeHelpers.GetUninitializedObject(t);
		}

		// --- writing ---

		static void WriteObject(Utf8JsonWriter w, object obj, Type type, int depth)
		{
			w.WriteStartObject();
			if (depth < MaxDepth)
				foreach (FieldInfo f in SerializedFields(type))
				{
					w.WritePropertyName(f.Name);
					WriteValue(w, f.FieldType, f.GetValue(obj), depth);
				}
			w.WriteEndObject();
		}

		static void WriteValue(Utf8JsonWriter w, Type t, object v, int depth)
		{
			if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
			else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
			else if (t == typeof(float)) WriteReal(w, (float)v);
			else if (t == typeof(double)) WriteReal(w, (double)v);
			else if (t == typeof(ulong)) w.WriteNumberValue((ulong)v);
			else if (t == typeof(char)) w.WriteNumberValue((char)v);
			else if (t.IsPrimitive) w.WriteNumberValue(Convert.ToInt64(v));
			else if (t.IsEnum) w.WriteNumberValue(Convert.ToInt64(v));
			else if (typeof(Object).IsAssignableFrom(t))
			{
				w.WriteStartObject();
				w.WriteNumber("instanceID", v is Object o && o != null ? o.GetInstanceID() : 0);
				w.WriteEndObject();
			}
			else if (IsCollection(t))
			{
				Type element = ElementType(t);
				w.WriteStartArray();
				if (v != null)
					foreach (object item in (IEnumerable)v) WriteValue(w, element, item, depth + 1);
				w.WriteEndArray();
			}
			else WriteObject(w, v ?? New(t), t, depth + 1);
		}

		static void WriteReal(Utf8JsonWriter w, double d)
		{
			if (double.IsNaN(d) || double.IsInfinity(d)) w.WriteStringValue(d.ToString(System.Globalization.CultureInfo.InvariantCulture));
			else w.WriteNumberValue(d);
		}

		static void WriteReal(Utf8JsonWriter w, float f)
		{
			if (float.IsNaN(f) || float.IsInfinity(f)) w.WriteStringValue(f.ToString(System.Globalization.CultureInfo.InvariantCulture));
			else w.WriteNumberValue(f);
		}

		// --- reading ---

		static void ReadObject(object target, Type type, JsonElement json, int depth)
		{
			if (depth >= MaxDepth) return;
			foreach (FieldInfo f in SerializedFields(type))
			{
				if (!json.TryGetProperty(f.Name, out JsonElement value)) continue;
				if (ReadValue(f.FieldType, value, f.GetValue(target), depth, out object result)) f.SetValue(target, result);
			}
		}

		static bool ReadValue(Type t, JsonElement e, object current, int depth, out object result)
		{
			result = null;
			JsonValueKind kind = e.ValueKind;
			if (kind == JsonValueKind.Null) return !t.IsValueType && !typeof(Object).IsAssignableFrom(t);
			try
			{
				if (t == typeof(string))
				{
					if (kind == JsonValueKind.String) result = e.GetString();
					else if (kind == JsonValueKind.Number || kind == JsonValueKind.True || kind == JsonValueKind.False) result = e.GetRawText();
					else return false;
					return true;
				}
				if (t == typeof(bool))
				{
					if (kind != JsonValueKind.True && kind != JsonValueKind.False) return false;
					result = e.GetBoolean();
					return true;
				}
				if (t.IsEnum)
				{
					if (kind == JsonValueKind.Number) result = Enum.ToObject(t, e.TryGetInt64(out long n) ? n : (long)e.GetDouble());
					else if (kind == JsonValueKind.String && Enum.TryParse(t, e.GetString(), out object parsed)) result = parsed;
					else return false;
					return true;
				}
				if (t.IsPrimitive)
				{
					double number;
					if (kind == JsonValueKind.Number) number = e.GetDouble();
					else if (kind == JsonValueKind.String && double.TryParse(e.GetString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double d)) number = d;
					else return false;
					if (t == typeof(float)) result = (float)number;
					else if (t == typeof(double)) result = number;
					else if (t == typeof(char)) result = (char)(long)number;
					else if (t == typeof(long) && kind == JsonValueKind.Number && e.TryGetInt64(out long l)) result = l;
					else if (t == typeof(ulong) && kind == JsonValueKind.Number && e.TryGetUInt64(out ulong ul)) result = ul;
					else result = Convert.ChangeType(Math.Truncate(number), t, System.Globalization.CultureInfo.InvariantCulture);
					return true;
				}
				if (typeof(Object).IsAssignableFrom(t)) return false;
				if (IsCollection(t))
				{
					if (kind != JsonValueKind.Array) return false;
					Type element = ElementType(t);
					IList items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
					foreach (JsonElement item in e.EnumerateArray())
						items.Add(ReadValue(element, item, null, depth + 1, out object v) ? v : (element.IsValueType ? Activator.CreateInstance(element) : null));
					if (t.IsArray)
					{
						Array array = Array.CreateInstance(element, items.Count);
						items.CopyTo(array, 0);
						result = array;
					}
					else result = items;
					return true;
				}
				if (kind != JsonValueKind.Object) return false;
				object obj = current ?? New(t);
				ReadObject(obj, t, e, depth + 1);
				result = obj;
				return true;
			}
			catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is InvalidOperationException || ex is InvalidCastException)
			{
				return false;
			}
		}
	}
}
