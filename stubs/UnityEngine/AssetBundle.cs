// Stand-in for the Unity engine: AssetBundle and its requests. No bundles ship and nothing in a
// bundle is decoded: bytes that start with an asset bundle signature make a blank bundle, whose
// assets come back as blank placeholders of the asked type (the same object for the same name
// and type); a missing file or other bytes give null, as in the engine. The asset named
// "AssetBundleManifest" is the bundle's manifest: it lists the bundles that the lines after the
// signature name, each line a bundle's name and its hash (32 hexadecimal digits), the placeholder
// form of a manifest bundle; a blank bundle's lists none.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		const string ManifestAssetName = "AssetBundleManifest";

		[NonSerialized] readonly Dictionary<string, List<Object>> m_Loaded = new Dictionary<string, List<Object>>();
		[NonSerialized] AssetBundleManifest m_Manifest;
		[NonSerialized] string[] m_Lines;
		bool m_Unloaded;

		AssetBundle() { }

		// A bundle for these bytes, or null (with the engine's error) when they are not a bundle.
		internal static AssetBundle FromBytes(byte[] data, string name)
		{
			if (!EncodedData.IsAssetBundle(data))
			{
				Debug.LogError("The AssetBundle '" + name + "' can't be loaded because it was not built with the right version or build target.");
				return null;
			}
			return new AssetBundle { name = name, m_Lines = System.Text.Encoding.ASCII.GetString(data).Split('\n') };
		}

		internal static AssetBundle LoadFromFile(string path)
		{
			if (!File.Exists(path))
			{
				Debug.LogError("Unable to open archive file: " + path);
				return null;
			}
			return FromBytes(File.ReadAllBytes(path), Path.GetFileName(path));
		}

		// Read on the next frame.
		public static AssetBundleCreateRequest LoadFromFileAsync(string path)
		{
			AssetBundleCreateRequest request = new AssetBundleCreateRequest();
			Operations.CompleteNextFrame(request, () => request.m_AssetBundle = LoadFromFile(path));
			return request;
		}

		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

		public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }

		public Object LoadAsset(string name, Type type)
		{
			if (name == null) throw new ArgumentNullException(nameof(name));
			if (m_Unloaded)
			{
				Debug.LogError("The AssetBundle '" + this.name + "' has been unloaded; '" + name + "' cannot be loaded from it.");
				return null;
			}
			if (name == ManifestAssetName && (type == typeof(Object) || type == typeof(AssetBundleManifest)))
				return m_Manifest ?? (m_Manifest = new AssetBundleManifest(Listed()) { name = ManifestAssetName });
			if (!m_Loaded.TryGetValue(name, out List<Object> loaded)) m_Loaded[name] = loaded = new List<Object>();
			Object cached = Resources.Loaded(loaded, type);
			if (cached != null) return cached;
			Object asset = Placeholder.Asset(type == typeof(Object) ? null : type, Path.GetFileNameWithoutExtension(name));
			if (!ReferenceEquals(asset, null)) loaded.Add(asset);
			return asset;
		}

		// The bundles and hashes that the lines after the signature name.
		Dictionary<string, Hash128> Listed()
		{
			Dictionary<string, Hash128> bundles = new Dictionary<string, Hash128>();
			for (int i = 1; i < m_Lines.Length; i++)
			{
				string[] parts = m_Lines[i].Trim().Split(' ');
				if (parts.Length == 2 && parts[1].Length == 32) bundles[parts[0]] = Hash128.Parse(parts[1]);
			}
			return bundles;
		}

		// Loaded on the next frame.
		public AssetBundleRequest LoadAssetAsync(string name)
		{
			AssetBundleRequest request = new AssetBundleRequest();
			Operations.CompleteNextFrame(request, () => request.m_Asset = LoadAsset(name));
			return request;
		}

		// Frees the bundle; with true, every asset loaded from it is destroyed too.
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (m_Unloaded) return;
			m_Unloaded = true;
			if (unloadAllLoadedObjects)
			{
				foreach (List<Object> loaded in m_Loaded.Values)
					foreach (Object asset in loaded) DestroyImmediate(asset);
				if (m_Manifest != null) DestroyImmediate(m_Manifest);
			}
			m_Loaded.Clear();
			DestroyImmediate(this);
		}
	}

	public class AssetBundleManifest : Object
	{
		readonly Dictionary<string, Hash128> m_Bundles = new Dictionary<string, Hash128>();

		AssetBundleManifest() { }

		internal AssetBundleManifest(IDictionary<string, Hash128> bundles)
		{
			if (bundles != null)
				foreach (KeyValuePair<string, Hash128> b in bundles) m_Bundles[b.Key] = b.Value;
		}

		public string[] GetAllAssetBundles() { return new List<string>(m_Bundles.Keys).ToArray(); }

		// A bundle the manifest does not list has the zero hash, as in the engine.
		public Hash128 GetAssetBundleHash(string assetBundleName)
		{
			return m_Bundles.TryGetValue(assetBundleName, out Hash128 h) ? h : default(Hash128);
		}
	}

	// The 128-bit hash of a bundle's content; written as 32 hexadecimal digits.
	public struct Hash128
	{
		readonly uint m_U32_0;
		readonly uint m_U32_1;
		readonly uint m_U32_2;
		readonly uint m_U32_3;

		internal Hash128(uint u32_0, uint u32_1, uint u32_2, uint u32_3)
		{
			m_U32_0 = u32_0;
			m_U32_1 = u32_1;
			m_U32_2 = u32_2;
			m_U32_3 = u32_3;
		}

		// The hash that ToString wrote.
		public static Hash128 Parse(string hashString)
		{
			uint[] u = new uint[4];
			for (int i = 0; i < 32; i += 2)
				u[i / 8] |= Convert.ToUInt32(hashString.Substring(i, 2), 16) << (i % 8 * 4);
			return new Hash128(u[0], u[1], u[2], u[3]);
		}

		public override string ToString()
		{
			return Hex(m_U32_0) + Hex(m_U32_1) + Hex(m_U32_2) + Hex(m_U32_3);
		}

		// Each 32-bit part with its bytes in memory order, as the engine writes it.
		static string Hex(uint v)
		{
			return ((byte)v).ToString("x2") + ((byte)(v >> 8)).ToString("x2") + ((byte)(v >> 16)).ToString("x2") + ((byte)(v >> 24)).ToString("x2");
		}
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		internal AssetBundle m_AssetBundle;

		public AssetBundle assetBundle { get { return m_AssetBundle; } }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		internal Object m_Asset;

		public Object asset { get { return m_Asset; } }
	}
}
