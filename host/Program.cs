/*
 * A console program that does the engine's part for the scripts. It builds each scene
 * the scripts load (Scenes.cs), runs the engine stand-in's frames at a fixed step, and reads one
 * command a line from standard input:
 *   press NAME         click the on-screen button whose UIButtonMessage calls NAME, then let 0.5 s pass
 *   touch X Y [F]      put finger F (default 0) down, or move it, at screen point X,Y
 *   release [F]        lift finger F
 *   key K              press a key (e.g. Space)
 *   frames N | wait S  let N frames or S seconds pass
 *   show               print the active panels and their labels
 *   quit
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	const float Step = 1f / 30;

	static void Main()
	{
		// The game runs in its own folder, where its Resources/ and Uniforms/ data lie.
		System.IO.Directory.SetCurrentDirectory(AppContext.BaseDirectory);
		Engine.sceneLoader = Scenes.Load;
		// When the setting points the scores server at this machine, its stand-in runs there.
		string scores;
		using ScoresServer server = WWW.hosts.TryGetValue("scores.example", out scores) ? new ScoresServer(scores) : null;
		Engine.LoadScene("Splash");
		Console.WriteLine("Loaded scene: Splash. Type 'help' for commands.");
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0) continue;
			string scene = Application.loadedLevelName;
			try { Run(a); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
			if (Application.loadedLevelName != scene) Console.WriteLine("Loaded scene: " + Application.loadedLevelName);
		}
		PlayerPrefs.Save();
		Console.WriteLine("Bye.");
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Run(params string[] a)
	{
		switch (a[0].ToLowerInvariant())
		{
			case "press":
				UIButtonMessage button = Buttons().FirstOrDefault(b => b.functionName == a[1]);
				if (button == null) { Console.WriteLine("No button on screen calls " + a[1]); return; }
				button.OnClick();
				Frames(16); // the half-second panel slides settle
				break;
			case "touch": Input.SetTouch(a.Length > 3 ? int.Parse(a[3]) : 0, new Vector2(Num(a[1]), Num(a[2]))); Frames(1); break;
			case "release": Input.ReleaseTouch(a.Length > 1 ? int.Parse(a[1]) : 0); Frames(1); break;
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); Frames(1); break;
			case "frames": Frames(int.Parse(a[1])); break;
			case "wait": Frames((int)Math.Ceiling(Num(a[1]) / Step)); break;
			case "show": Console.Write(Screenshot()); break;
			case "quit": Application.Quit(); break;
			case "help": Console.WriteLine("press NAME | touch X Y [F] | release [F] | key K | frames N | wait S | show | quit"); break;
			default: Console.WriteLine("Unknown command: " + a[0]); break;
		}
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n && !Application.quitRequested; i++) Engine.Frame(Step);
	}

	/// <summary>A UI object shows when its place, summed up the tree, is on the 1280×720 screen
	/// and its own and its parents' alpha are not faded out.</summary>
	static bool Visible(GameObject go)
	{
		Vector3 p = Vector3.zero;
		float alpha = 1;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			p += t.localPosition;
			UIWidget w = t.GetComponent<UIWidget>();
			TweenAlpha fade = t.GetComponent<TweenAlpha>();
			alpha *= w != null ? w.alpha : fade != null ? fade.value : 1;
		}
		return Math.Abs(p.x) < 640 && Math.Abs(p.y) < 360 && alpha > 0.01f;
	}

	public static System.Collections.Generic.IEnumerable<UIButtonMessage> Buttons()
	{
		return Engine.AllObjects().Where(g => g.activeInHierarchy && Visible(g)).SelectMany(g => g.GetComponents<UIButtonMessage>()).Where(b => b.enabled);
	}

	/// <summary>What the screen shows: the visible labels, then the visible buttons.</summary>
	public static string Screenshot()
	{
		var sb = new System.Text.StringBuilder("== " + Application.loadedLevelName + " ==\n");
		foreach (GameObject go in Engine.AllObjects().Where(g => g.activeInHierarchy && Visible(g)))
			foreach (UILabel l in go.GetComponents<UILabel>().Where(l => l.enabled && l.text != ""))
				sb.Append("  " + go.transform.parent?.name + "/" + go.name + ": " + l.text.Replace("\n", " | ") + "\n");
		var sprites = Engine.AllObjects().Where(g => g.activeInHierarchy && Visible(g)).SelectMany(g => g.GetComponents<UISprite>())
			.Where(w => w.enabled && w.spriteName != "").Select(w => w.spriteName)
			.GroupBy(n => n.TrimEnd("0123456789".ToCharArray()), n => n.Substring(n.TrimEnd("0123456789".ToCharArray()).Length));
		sb.Append("  sprites: " + string.Join("; ", sprites.Select(g => g.Key + (g.Any(n => n != "") ? " " + string.Join(",", g) : g.Count() > 1 ? " x" + g.Count() : ""))) + "\n");
		sb.Append("  playing: " + string.Join(" ", Engine.AllObjects().SelectMany(g => g.GetComponents<AudioSource>()).Where(a => a.loop && a.isPlaying).Select(a => a.clip.name)) + "\n");
		sb.Append("  buttons: " + string.Join(" ", Buttons().Select(b => b.functionName).Distinct()) + "\n");
		return sb.ToString();
	}
}
