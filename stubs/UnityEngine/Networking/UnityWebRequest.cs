// Stand-in for the Unity engine: UnityWebRequest (the engine's older Send API) and its
// DownloadHandler. See WebFetch for how the address is fetched.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		readonly string m_Method;
		readonly byte[] m_Body;
		WebFetch m_Fetch;
		DownloadHandler m_DownloadHandler;
		bool m_Disposed;

		UnityWebRequest(string url, string method, byte[] body)
		{
			this.url = url;
			m_Method = method;
			m_Body = body;
		}

		// A form POST: the data is URL-encoded, as the engine does.
		public static UnityWebRequest Post(string uri, string postData)
		{
			byte[] body = Encoding.UTF8.GetBytes(WebUtility.UrlEncode(postData ?? ""));
			UnityWebRequest request = new UnityWebRequest(uri, "POST", body);
			request.m_Headers["Content-Type"] = "application/x-www-form-urlencoded";
			return request;
		}

		public string url { get; set; }

		public void SetRequestHeader(string name, string value)
		{
			if (m_Fetch != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its request headers cannot be altered");
			if (string.IsNullOrEmpty(name)) throw new ArgumentException("Cannot set a Request Header with a null or empty name");
			m_Headers[name] = value;
		}

		// Starts the request; the operation is done (on a frame) once the response is in.
		public AsyncOperation Send()
		{
			if (m_Fetch != null) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot begin sending the request again");
			if (m_Disposed) throw new ObjectDisposedException(nameof(UnityWebRequest));
			m_Fetch = new WebFetch();
			m_Fetch.Start(url, m_Method, m_Body, m_Headers);
			AsyncOperation op = new AsyncOperation();
			WebFetch fetch = m_Fetch;
			Operations.EachFrame(() =>
			{
				op.progress = fetch.progress;
				if (!fetch.isDone) return false;
				op.isDone = true;
				return true;
			});
			return op;
		}

		public bool isDone { get { return m_Fetch != null && m_Fetch.isDone; } }

		public float downloadProgress { get { return m_Fetch == null ? -1f : m_Fetch.progress; } }

		public long responseCode { get { return isDone ? m_Fetch.responseCode : -1L; } }

		// The network failure, or the status line of an HTTP error; null on success.
		public string error { get { return isDone ? m_Fetch.statusLine ?? m_Fetch.error : null; } }

		public DownloadHandler downloadHandler
		{
			get { return m_DownloadHandler ?? (m_DownloadHandler = new DownloadHandler(this)); }
		}

		internal WebFetch Fetch { get { return m_Fetch; } }

		public void Dispose()
		{
			if (m_Disposed) return;
			m_Disposed = true;
			m_Fetch?.Abort();
		}
	}

	// What came back: the body as bytes and as text.
	public class DownloadHandler
	{
		readonly UnityWebRequest m_Request;

		internal DownloadHandler(UnityWebRequest request) { m_Request = request; }

		public byte[] data { get { return m_Request.isDone ? m_Request.Fetch.bytes : null; } }

		public string text { get { return m_Request.isDone ? m_Request.Fetch.text : null; } }
	}
}
