/*
 * The start: a console program that does the engine's part for the scripts. It builds each scene
 * the scripts load (Scenes.cs), runs the engine stand-in's frames at a fixed step, and reads one
 * command a line from standard input:
 *   press NAME         click the button whose UIButtonMessage calls NAME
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

static class Program
{
	const float Step = 1f / 30;

	static void Main()
	{
		Engine.sceneLoader = Scenes.Load;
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

	static void Run(string[] a)
	{
		switch (a[0].ToLowerInvariant())
		{
			case "press":
				UIButtonMessage button = Engine.AllObjects().Where(g => g.activeInHierarchy)
					.SelectMany(g => g.GetComponents<UIButtonMessage>()).FirstOrDefault(b => b.functionName == a[1]);
				if (button == null) { Console.WriteLine("No active button calls " + a[1]); return; }
				button.OnClick();
				Frames(1);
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

	/// <summary>What the screen shows: each active panel's visible labels and its buttons.</summary>
	public static string Screenshot()
	{
		var sb = new System.Text.StringBuilder("== " + Application.loadedLevelName + " ==\n");
		foreach (GameObject go in Engine.AllObjects().Where(g => g.activeInHierarchy))
		{
			foreach (UILabel l in go.GetComponents<UILabel>().Where(l => l.enabled && l.alpha > 0.01f && l.text != ""))
				sb.Append("  " + go.transform.parent?.name + "/" + go.name + ": " + l.text.Replace("\n", " | ") + "\n");
			foreach (UIButtonMessage b in go.GetComponents<UIButtonMessage>().Where(b => b.enabled))
				sb.Append("  [button " + b.functionName + "]\n");
		}
		return sb.ToString();
	}
}
