// Stands in for Unity's WWW and WWWForm: real HTTP through HttpClient (GET; POST url-encoded or multipart;
// request and response headers, response header keys upper-case as Unity gives them); file:// reads a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseCookies = false }) { Timeout = TimeSpan.FromSeconds(60) };
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		internal readonly Task fetch;
		internal bool done; // set by Loop when it hands the reply over, between frames
		byte[] body;
		string failure;
		Dictionary<string, string> headers = new Dictionary<string, string>();

		public string url { get; }

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				string path = url.Substring(7);
				try { body = File.ReadAllBytes(path); }
				catch (Exception e) { failure = "Couldn't open file " + path + ": " + e.Message; }
				fetch = Task.CompletedTask;
			}
			else
			{
				var send = new Dictionary<string, string>(headers ?? new Dictionary<string, string>());
				fetch = Task.Run(() => Fetch(postData, send));
			}
			Loop.Track(this);
		}

		async Task Fetch(byte[] post, Dictionary<string, string> send)
		{
			try
			{
				var req = new HttpRequestMessage(post == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (post != null)
				{
					req.Content = new ByteArrayContent(post);
					req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				foreach (var kv in send)
				{
					if (kv.Value == null) continue;
					if (req.Content != null && kv.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
					{
						req.Content.Headers.Remove(kv.Key);
						req.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
					}
					else req.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
				}
				using var resp = await client.SendAsync(req, cancel.Token);
				body = await resp.Content.ReadAsByteArrayAsync(cancel.Token);
				var h = new Dictionary<string, string> { ["STATUS"] = "HTTP/" + resp.Version + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase };
				foreach (var kv in resp.Headers.Concat(resp.Content.Headers)) h[kv.Key.ToUpperInvariant()] = string.Join(", ", kv.Value);
				headers = h;
				if (!resp.IsSuccessStatusCode) failure = (int)resp.StatusCode + " " + resp.ReasonPhrase;
			}
			catch (OperationCanceledException) when (cancel.IsCancellationRequested) { failure = "aborted"; }
			catch (OperationCanceledException) { failure = "Request timeout"; }
			catch (Exception e) { failure = e.InnerException?.Message ?? e.Message; }
		}

		public bool isDone => done;
		/// <summary>
		/// Progress stays 0 until Loop hands the reply over and then jumps to 1, unlike Unity,
		/// which reports fractions as the download proceeds.
		/// </summary>
		public float progress => done ? 1 : 0;
		public string error => done ? failure : null;
		public byte[] bytes => done && body != null ? body : new byte[0];
		public string text => done && body != null ? new UTF8Encoding(false).GetString(body).TrimStart('\uFEFF') : "";
		public Dictionary<string, string> responseHeaders => done ? headers : new Dictionary<string, string>();
		public Texture2D texture
		{
			get
			{
				var t = new Texture2D(2, 2) { name = url };
				t.LoadImage(bytes);
				return t;
			}
		}

		public void Dispose() { if (!done) cancel.Cancel(); }

		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
		public static string UnEscapeURL(string s) => WebUtility.UrlDecode(s);
	}

	public sealed class WWWForm
	{
		readonly List<(string name, byte[] data, string file, string mime)> fields = new List<(string, byte[], string, string)>();
		readonly string boundary = "UnityForm" + Guid.NewGuid().ToString("N");
		bool multipart;

		public void AddField(string fieldName, string value) => fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null));
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			multipart = true;
			fields.Add((fieldName, contents ?? new byte[0], fileName ?? "file.dat", mimeType ?? "application/octet-stream"));
		}

		// A new dictionary each read, as the engine gives it: what a caller adds to it does not go with the form.
		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", multipart ? "multipart/form-data; boundary=" + boundary : "application/x-www-form-urlencoded" } }; }
		}

		public byte[] data
		{
			get
			{
				if (!multipart)
					return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.name) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(f.data)))));
				var s = new MemoryStream();
				void Write(string t) { var b = Encoding.UTF8.GetBytes(t); s.Write(b, 0, b.Length); }
				foreach (var f in fields)
				{
					Write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"");
					Write(f.file == null ? "\r\nContent-Type: text/plain; charset=utf-8\r\n\r\n" : "; filename=\"" + f.file + "\"\r\nContent-Type: " + f.mime + "\r\n\r\n");
					s.Write(f.data, 0, f.data.Length);
					Write("\r\n");
				}
				Write("--" + boundary + "--\r\n");
				return s.ToArray();
			}
		}
	}
}
