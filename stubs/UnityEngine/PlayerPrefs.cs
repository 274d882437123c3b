// Stand-in for the Unity engine: PlayerPrefs, kept in the file PlayerPrefs.json under
// Application.persistentDataPath. The file is read on first use (and again when the host points
// persistentDataPath elsewhere) and written after each change, so that nothing set is lost when
// the program stops without saving. Each key holds one value: an int, a float or a string.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.json";
		static readonly object s_Lock = new object();
		static Dictionary<string, object> s_Values;
		static string s_LoadedFrom;

		public static void SetInt(string key, int value) { Set(key, value); }

		public static void SetFloat(string key, float value) { Set(key, value); }

		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			lock (s_Lock) return Values().TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			lock (s_Lock) return Values().TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			lock (s_Lock) return Values().TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static bool HasKey(string key)
		{
			lock (s_Lock) return Values().ContainsKey(key);
		}

		public static void DeleteAll()
		{
			lock (s_Lock)
			{
				Values().Clear();
				Write();
			}
		}

		static void Set(string key, object value)
		{
			if (key == null) throw new ArgumentNullException(nameof(key));
			lock (s_Lock)
			{
				Values()[key] = value;
				Write();
			}
		}

		static string FilePath() { return Path.Combine(Application.persistentDataPath, FileName); }

		static Dictionary<string, object> Values()
		{
			string path = FilePath();
			if (s_Values != null && s_LoadedFrom == path) return s_Values;
			s_Values = new Dictionary<string, object>();
			s_LoadedFrom = path;
			if (!File.Exists(path)) return s_Values;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllBytes(path)))
					foreach (JsonProperty section in doc.RootElement.EnumerateObject())
						foreach (JsonProperty entry in section.Value.EnumerateObject())
						{
							switch (section.Name)
							{
								case "int": s_Values[entry.Name] = entry.Value.GetInt32(); break;
								case "float": s_Values[entry.Name] = entry.Value.GetSingle(); break;
								case "string": s_Values[entry.Name] = entry.Value.GetString(); break;
							}
						}
			}
			catch (Exception e) when (e is JsonException || e is IOException || e is InvalidOperationException || e is FormatException)
			{
				Debug.LogError("PlayerPrefs: " + path + " cannot be read (" + e.Message + "); starting empty.");
			}
			return s_Values;
		}

		// Written to a side file first, then moved over the old one. A failure is logged, as the
		// engine goes on when it cannot save.
		static void Write()
		{
			try { WriteFile(); }
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				Debug.LogError("PlayerPrefs: " + FilePath() + " cannot be written: " + e.Message);
			}
		}

		static void WriteFile()
		{
			string path = FilePath();
			string temp = path + ".tmp";
			using (FileStream stream = File.Create(temp))
			using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
			{
				w.WriteStartObject();
				WriteSection<int>(w, "int", (k, v) => w.WriteNumber(k, v));
				WriteSection<float>(w, "float", (k, v) => w.WriteNumber(k, v));
				WriteSection<string>(w, "string", (k, v) => w.WriteString(k, v));
				w.WriteEndObject();
			}
			File.Move(temp, path, true);
		}

		static void WriteSection<T>(Utf8JsonWriter w, string name, Action<string, T> write)
		{
			w.WriteStartObject(name);
			foreach (KeyValuePair<string, object> pair in s_Values)
				if (pair.Value is T v) write(pair.Key, v);
			w.WriteEndObject();
		}
	}
}
