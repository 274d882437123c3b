// Stand-in for the Unity engine: WWW, a download that a coroutine waits for (it keeps waiting
// until done). See WebFetch for how the address is fetched. texture is a new Texture2D of the
// image's size, blank, or a blank 8 x 8 one when the bytes are no PNG or JPEG image; assetBundle is
// a blank bundle when the bytes are a bundle, else null; GetAudioClip is a blank clip of no length.
// Nothing is decoded, drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly WebFetch m_Fetch = new WebFetch();
		readonly string m_Url;
		AssetBundle m_AssetBundle;
		bool m_AssetBundleRead;
		bool m_Disposed;

		public WWW(string url) : this(url, null, null) { }

		// With post data, a POST (application/x-www-form-urlencoded unless the headers name a type).
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_Url = url ?? throw new ArgumentNullException(nameof(url));
			m_Fetch.Start(url, postData == null ? "GET" : "POST", postData, headers);
		}

		public override bool keepWaiting { get { return !isDone; } }

		public string url { get { return m_Url; } }

		public bool isDone { get { return m_Fetch.isDone; } }

		public float progress { get { return m_Fetch.progress; } }

		// null while running and after success; the reason after a failure or an HTTP error status.
		public string error { get { return m_Fetch.isDone ? m_Fetch.error : null; } }

		public byte[] bytes { get { return m_Fetch.isDone ? m_Fetch.bytes ?? new byte[0] : new byte[0]; } }

		public string text { get { return m_Fetch.isDone ? m_Fetch.text : ""; } }

		public Texture2D texture
		{
			get
			{
				if (!m_Fetch.isDone) Debug.LogError("You are trying to load data from a www stream which has not completed the download yet.");
				return Texture2D.FromEncoded(bytes, "");
			}
		}

		// The downloaded sound as a blank clip named after the file: nothing is decoded.
		public AudioClip GetAudioClip()
		{
			if (!m_Fetch.isDone) Debug.LogError("You are trying to load data from a www stream which has not completed the download yet.");
			return (AudioClip)Placeholder.Asset(typeof(AudioClip), System.IO.Path.GetFileNameWithoutExtension(BundleName()));
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (!m_Fetch.isDone) return null;
				if (!m_AssetBundleRead)
				{
					m_AssetBundleRead = true;
					m_AssetBundle = AssetBundle.FromBytes(bytes, BundleName());
				}
				return m_AssetBundle;
			}
		}

		// The last part of the address's path.
		string BundleName()
		{
			string path = m_Url;
			int query = path.IndexOfAny(new[] { '?', '#' });
			if (query >= 0) path = path.Substring(0, query);
			return path.Substring(path.LastIndexOfAny(new[] { '/', '\\' }) + 1);
		}

		// Aborts a transfer still running and lets go of its data.
		public void Dispose()
		{
			if (m_Disposed) return;
			m_Disposed = true;
			m_Fetch.Abort();
		}
	}
}
