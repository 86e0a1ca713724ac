// Stand-in of Unity's WWW (UnityEngine): real HTTP (GET, or form POST) to loopback or to hosts mapped by GAME_HOST_MAP; nothing else is sent.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		// no proxy, no redirects: only the routed loopback address is ever contacted
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false, AllowAutoRedirect = false }) { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task<byte[]> request;
		string failure;
		AssetBundle bundle;

		public WWW(string url) : this(url, (HttpContent)null) { }
		public WWW(string url, WWWForm form) : this(url, new ByteArrayContent(form.data) { Headers = { { "Content-Type", "application/x-www-form-urlencoded" } } }) { }

		WWW(string url, HttpContent post)
		{
			Uri target = Route(url, out failure);
			if (target != null) request = Send(target, post);
		}

		async Task<byte[]> Send(Uri target, HttpContent post)
		{
			try
			{
				using (HttpResponseMessage r = post == null ? await client.GetAsync(target) : await client.PostAsync(target, post))
				{
					byte[] body = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) failure = (int)r.StatusCode + " " + r.ReasonPhrase;
					return body;
				}
			}
			catch (Exception e) { failure = e is TaskCanceledException ? "Request timeout" : e.Message; return new byte[0]; }
		}

		/// <summary>The address to send to: loopback as written, a host named in GAME_HOST_MAP at its mapped address, else none.</summary>
		static Uri Route(string url, out string error)
		{
			error = null;
			if (!Uri.TryCreate(url, UriKind.Absolute, out Uri u) || (u.Scheme != "http" && u.Scheme != "https")) { error = "Invalid URL: " + url; return null; }
			if (u.IsLoopback) return u;
			string map = Environment.GetEnvironmentVariable("GAME_HOST_MAP") ?? "";
			foreach (string entry in map.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = entry.Split('=');
				if (kv.Length != 2 || !string.Equals(kv[0].Trim(), u.Host, StringComparison.OrdinalIgnoreCase)) continue;
				var b = new UriBuilder(u) { Scheme = "http" };
				string[] hp = kv[1].Trim().Split(':');
				b.Host = hp[0];
				b.Port = hp.Length > 1 ? int.Parse(hp[1]) : 80;
				if (IPAddress.TryParse(b.Host, out IPAddress ip) && IPAddress.IsLoopback(ip)) return b.Uri;
			}
			error = "Cannot resolve destination host: " + u.Host + " (not mapped by GAME_HOST_MAP)";
			return null;
		}

		/// <summary>A bundle "from the cache": done at once, with a placeholder AssetBundle; nothing is sent.</summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, new AssetBundle()); }
		WWW(string url, AssetBundle cached) { bundle = cached; }

		public bool isDone { get { return request == null || request.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		/// <summary>Waits for the answer (used by the frame loop when a coroutine yields this WWW).</summary>
		internal void Wait() { if (request != null) request.Wait(); }

		public byte[] bytes { get { Wait(); return request == null ? new byte[0] : request.Result; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public string error { get { return isDone ? failure : null; } }
		public AssetBundle assetBundle { get { return bundle; } }
		public void Dispose() { }
	}

	public class WWWForm
	{
		readonly StringBuilder body = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (body.Length > 0) body.Append('&');
			body.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
		}
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(body.ToString()); } }
	}
}
