// Stand-in for the Unity engine: Resources, the assets under the project's Resources folders. A
// text or binary file that exists at <Application.dataPath>/Resources/<path>.<ext> is loaded as a
// TextAsset; an image file there gives a Texture2D (or Sprite) of the image's size, blank. Anything
// else is not shipped and comes back as a blank placeholder of the asked type (a placeholder
// prefab when a GameObject or no type is asked). As in the engine, loading the same asset again
// gives the same object.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] TextExtensions = { ".txt", ".bytes", ".json", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };
		static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg" };
		static readonly Dictionary<string, List<Object>> s_Loaded = new Dictionary<string, List<Object>>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) throw new ArgumentNullException(nameof(path));
			Type type = systemTypeInstance ?? typeof(Object);
			if (!s_Loaded.TryGetValue(path, out List<Object> loaded)) s_Loaded[path] = loaded = new List<Object>();
			Object cached = Loaded(loaded, type);
			if (cached != null) return cached;
			Object asset = FromFile(path, type) ?? Placeholder.Asset(type == typeof(Object) ? null : type, Path.GetFileName(path));
			if (!ReferenceEquals(asset, null)) loaded.Add(asset);
			return asset;
		}

		// What was loaded from the path already, as the asked type: the asset itself, or the prefab
		// of a loaded component, or a component of a loaded prefab.
		internal static Object Loaded(List<Object> loaded, Type type)
		{
			loaded.RemoveAll(o => o == null);
			foreach (Object o in loaded)
			{
				if (type.IsInstanceOfType(o)) return o;
				if (o is Component c && type == typeof(GameObject)) return c.gameObject;
				if (o is GameObject g && typeof(Component).IsAssignableFrom(type))
				{
					Component found = g.GetComponent(type);
					if (found != null) return found;
				}
			}
			return null;
		}

		// Loaded on the next frame.
		public static ResourceRequest LoadAsync(string path)
		{
			ResourceRequest request = new ResourceRequest();
			Operations.CompleteNextFrame(request, () => request.m_Asset = Load(path));
			return request;
		}

		// Assets that nothing uses any more are freed: here, those already destroyed are forgotten.
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			Operations.CompleteNextFrame(op, () =>
			{
				foreach (List<Object> loaded in s_Loaded.Values) loaded.RemoveAll(o => o == null);
			});
			return op;
		}

		static Object FromFile(string path, Type type)
		{
			string basePath = Path.Combine(Application.dataPath, "Resources", path.TrimStart('/'));
			string name = Path.GetFileName(path);
			bool any = type == typeof(Object);
			if (any || type == typeof(TextAsset))
				foreach (string ext in TextExtensions)
					if (File.Exists(basePath + ext)) return new TextAsset(File.ReadAllBytes(basePath + ext)) { name = name };
			if (any || type == typeof(Texture) || type == typeof(Texture2D) || type == typeof(Sprite))
				foreach (string ext in ImageExtensions)
					if (File.Exists(basePath + ext))
					{
						Texture2D tex = Texture2D.FromEncoded(File.ReadAllBytes(basePath + ext), name);
						if (type != typeof(Sprite)) return tex;
						Sprite sprite = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
						sprite.name = name;
						return sprite;
					}
			return null;
		}
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object m_Asset;

		public Object asset { get { return m_Asset; } }
	}
}
