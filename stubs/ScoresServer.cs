/*
 * Stand-in for the online scores server that season mode posts a finished season's score to
 * (SeasonHomeScript.SubmitScore, "football_submit.php"). It listens on this machine only
 * (127.0.0.1), takes the url-encoded form, keeps each well-formed submission in a table and
 * answers 200; a form with a missing field, a team outside 0-31, a margin that is not a number or
 * a validation key not built from the transaction id is answered 400.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

public class ScoresServer : IDisposable
{
	static readonly string[] Fields = { "user", "user_team", "trans_id", "validation_key", "difficulty", "score_margin" };
	readonly HttpListener listener = new HttpListener();
	public readonly List<Dictionary<string, string>> scores = new List<Dictionary<string, string>>();

	/// <summary>Starts listening at "127.0.0.1:port".</summary>
	public ScoresServer(string address)
	{
		listener.Prefixes.Add("http://" + address + "/");
		listener.Start();
		Task.Run(Serve);
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			string body = new System.IO.StreamReader(context.Request.InputStream).ReadToEnd();
			Dictionary<string, string> form = body.Split('&').Select(p => p.Split('=')).Where(p => p.Length == 2)
				.ToDictionary(p => WebUtility.UrlDecode(p[0]), p => WebUtility.UrlDecode(p[1]));
			bool ok = context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath.EndsWith("football_submit.php") && Valid(form);
			if (ok) lock (scores) scores.Add(form);
			context.Response.StatusCode = ok ? 200 : 400;
			byte[] answer = System.Text.Encoding.UTF8.GetBytes(ok ? "OK" : "Bad Request");
			context.Response.OutputStream.Write(answer, 0, answer.Length);
			context.Response.Close();
		}
	}

	static bool Valid(Dictionary<string, string> form)
	{
		int team, margin;
		return Fields.All(f => form.ContainsKey(f) && form[f] != "")
			&& int.TryParse(form["user_team"], out team) && team >= 0 && team < 32
			&& int.TryParse(form["score_margin"], out margin)
			&& Regex.IsMatch(form["validation_key"], "^" + Regex.Escape(form["trans_id"].Substring(0, 1)) + "VALIDATION_CODE[0-9]{10}$");
	}

	public void Dispose() { listener.Stop(); listener.Close(); }
}
