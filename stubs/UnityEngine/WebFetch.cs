// Stand-in for the Unity engine: the transfer behind WWW and UnityWebRequest. An http(s) address
// is fetched with System.Net.Http on a background task; a file:// address or a plain path is read
// from disk, on the same kind of task. The results (bytes, error, status, progress) are read from
// the game's thread while the task runs. Nothing is fetched from an address the caller did not give.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	internal sealed class WebFetch
	{
		/// <summary>
		/// The shared client keeps HttpClient's default timeout of 100 seconds, so in this stub a
		/// longer transfer ends with "Request timeout". Unity's UnityWebRequest has a timeout of 0
		/// by default and waits on.
		/// </summary>
		static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = true });

		readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
		readonly object m_Lock = new object();
		byte[] m_Bytes;
		string m_Error;
		string m_StatusLine;
		long m_ResponseCode;
		string m_Charset;
		long m_Received;
		long m_Length = -1;
		volatile bool m_Done;

		internal bool isDone { get { return m_Done; } }

		internal byte[] bytes { get { lock (m_Lock) return m_Bytes; } }

		internal string error { get { lock (m_Lock) return m_Error; } }

		internal long responseCode { get { lock (m_Lock) return m_ResponseCode; } }

		// "HTTP/1.1 404 Not Found" after an HTTP error status, else null.
		internal string statusLine { get { lock (m_Lock) return m_StatusLine; } }

		internal float progress
		{
			get
			{
				if (m_Done) return 1f;
				lock (m_Lock) return m_Length > 0 ? (float)Math.Min(1.0, (double)m_Received / m_Length) : 0f;
			}
		}

		// The body as text, in the charset that the response names (UTF-8 if none), without a BOM.
		internal string text
		{
			get
			{
				byte[] data = bytes;
				if (data == null) return "";
				System.Text.Encoding enc = System.Text.Encoding.UTF8;
				string charset;
				lock (m_Lock) charset = m_Charset;
				if (!string.IsNullOrEmpty(charset))
				{
					try { enc = System.Text.Encoding.GetEncoding(charset.Trim('"')); }
					catch (ArgumentException) { }
				}
				byte[] bom = enc.GetPreamble();
				int skip = bom.Length > 0 && data.Length >= bom.Length && data.AsSpan(0, bom.Length).SequenceEqual(bom) ? bom.Length : 0;
				return enc.GetString(data, skip, data.Length - skip);
			}
		}

		internal void Start(string url, string method, byte[] body, IDictionary<string, string> headers)
		{
			Task.Run(() => Run(url, method, body, headers));
		}

		internal void Abort()
		{
			if (m_Done) return;
			m_Cancel.Cancel();
		}

		async Task Run(string url, string method, byte[] body, IDictionary<string, string> headers)
		{
			try
			{
				if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
					await Http(url, method, body, headers);
				else if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) || !url.Contains("://"))
					ReadFile(url);
				else
					Fail("Unsupported protocol: " + url.Substring(0, url.IndexOf("://", StringComparison.Ordinal)));
			}
			catch (OperationCanceledException) when (m_Cancel.IsCancellationRequested) { Fail("Request aborted"); }
			catch (OperationCanceledException) { Fail("Request timeout"); }
			catch (HttpRequestException e) { Fail(NetworkError(e)); }
			catch (Exception e) { Fail(e.Message); }
			finally { m_Done = true; }
		}

		async Task Http(string url, string method, byte[] body, IDictionary<string, string> headers)
		{
			using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), url))
			{
				if (body != null)
				{
					request.Content = new ByteArrayContent(body);
					request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
					foreach (KeyValuePair<string, string> h in headers)
					{
						if (request.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
						{
							request.Content.Headers.Remove(h.Key);
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
						else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				using (HttpResponseMessage response = await s_Client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, m_Cancel.Token))
				{
					lock (m_Lock)
					{
						m_ResponseCode = (int)response.StatusCode;
						m_Length = response.Content.Headers.ContentLength ?? -1;
						m_Charset = response.Content.Headers.ContentType?.CharSet;
					}
					MemoryStream buffer = new MemoryStream();
					using (Stream stream = await response.Content.ReadAsStreamAsync(m_Cancel.Token))
					{
						byte[] chunk = new byte[16384];
						int n;
						while ((n = await stream.ReadAsync(chunk, 0, chunk.Length, m_Cancel.Token)) > 0)
						{
							buffer.Write(chunk, 0, n);
							lock (m_Lock) m_Received += n;
						}
					}
					lock (m_Lock)
					{
						m_Bytes = buffer.ToArray();
						if (!response.IsSuccessStatusCode)
						{
							m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
							m_StatusLine = "HTTP/" + response.Version.ToString(2) + " " + m_Error;
						}
					}
				}
			}
		}

		void ReadFile(string url)
		{
			string path = url;
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				path = Uri.TryCreate(url, UriKind.Absolute, out Uri uri) ? Uri.UnescapeDataString(uri.LocalPath) : url.Substring(7);
			else if (!File.Exists(path) && path.IndexOf('?') > 0)
				path = path.Substring(0, path.IndexOf('?'));
			if (!File.Exists(path))
			{
				Fail("Couldn't open file " + path);
				return;
			}
			byte[] data = File.ReadAllBytes(path);
			lock (m_Lock)
			{
				m_Length = m_Received = data.Length;
				m_Bytes = data;
				m_ResponseCode = 0;
			}
		}

		static string NetworkError(HttpRequestException e)
		{
			for (Exception inner = e; inner != null; inner = inner.InnerException)
				if (inner is SocketException se)
					return se.SocketErrorCode == SocketError.HostNotFound || se.SocketErrorCode == SocketError.TryAgain || se.SocketErrorCode == SocketError.NoData
						? "Cannot resolve destination host"
						: "Cannot connect to destination host";
			return e.Message;
		}

		void Fail(string message)
		{
			lock (m_Lock) m_Error = message;
		}
	}
}
