/*
 * Stand-in for the Unity engine's web request (UnityEngine: WWW, WWWForm). A form is sent as a
 * real HTTP POST (url-encoded); isDone turns true when the answer is in, error holds the failure.
 * Host names are looked up in WWW.hosts first (setting WWW_HOSTS="name=127.0.0.1:port,..."), so a
 * server the code names can be pointed at this machine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value ?? "")); }
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		/// <summary>Host name to "address:port" on this machine.</summary>
		public static readonly Dictionary<string, string> hosts = ParseHosts(Environment.GetEnvironmentVariable("WWW_HOSTS"));
		readonly Task task;
		public string error, text = "";

		public static Dictionary<string, string> ParseHosts(string setting)
		{
			return (setting ?? "").Split(',').Select(p => p.Split('=')).Where(p => p.Length == 2)
				.ToDictionary(p => p[0].Trim(), p => p[1].Trim());
		}

		public WWW(string url, WWWForm form)
		{
			Uri uri = new Uri(url);
			string mapped;
			if (hosts.TryGetValue(uri.Host, out mapped))
				uri = new Uri(uri.Scheme + "://" + mapped + uri.PathAndQuery);
			task = Send(uri, form);
		}

		async Task Send(Uri uri, WWWForm form)
		{
			try
			{
				HttpResponseMessage res = await client.PostAsync(uri, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
				text = await res.Content.ReadAsStringAsync().ConfigureAwait(false);
				if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
			}
			catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
		}

		public bool isDone { get { return task.IsCompleted; } }
	}

}
