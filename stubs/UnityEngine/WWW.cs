// Stand-in for the Unity engine (not Unity's code): WWW, a real HTTP GET in the background.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Starts the GET at once (shared HttpClient, 5 s timeout) after applying WWW_REDIRECT
	/// ("from=to": a URL that starts with from starts with to instead).
	/// A coroutine that yields it resumes on the first frame after the request is done.
	/// </summary>
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		volatile bool done;
		string body = "", failure;

		public WWW(string url)
		{
			string target = Redirect(url);
			Task.Run(() => Fetch(target));
		}

		/// <summary>The body; "" until done and on error.</summary>
		public string text { get { return done && failure == null ? body : ""; } }
		/// <summary>null on success (and while running); a message on failure or a non-2xx status.</summary>
		public string error { get { return done ? failure : null; } }
		public override bool keepWaiting { get { return !done; } }

		async Task Fetch(string target)
		{
			try
			{
				using (HttpResponseMessage response = await client.GetAsync(target).ConfigureAwait(false))
				{
					byte[] received = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (response.IsSuccessStatusCode)
						body = Encoding.UTF8.GetString(received).TrimStart('\uFEFF');
					else failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e) { failure = e.Message; }
			done = true;
		}

		internal static string Redirect(string url)
		{
			string setting = Environment.GetEnvironmentVariable("WWW_REDIRECT");
			if (string.IsNullOrEmpty(setting) || url == null) return url;
			int eq = setting.IndexOf('=');
			if (eq <= 0) return url;
			string from = setting.Substring(0, eq).Trim(), to = setting.Substring(eq + 1).Trim();
			return url.StartsWith(from, StringComparison.Ordinal) ? to + url.Substring(from.Length) : url;
		}
	}
}
