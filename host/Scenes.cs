/*
 * The scenes the scripts load, made in code as the editor would have saved them: each object with
 * the project's real scripts on it, the names and tags the scripts look up, and the inspector
 * fields a scene sets. Only what the scripts read.
 */
using System;
using UnityEngine;

static class Scenes
{
	public static void Load(string scene)
	{
		switch (scene)
		{
			case "Splash": Splash(); break;
			default: Console.WriteLine("Scene '" + scene + "' is not built by the host yet."); break;
		}
	}

	static GameObject Make(string name, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		if (tag != null) go.tag = tag;
		return go;
	}

	static GameObject Label(string name, GameObject parent, string text)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<UILabel>().text = text;
		return go;
	}

	static void Splash()
	{
		GameObject root = Make("Splash");
		SplashScript splash = root.AddComponent<SplashScript>();
		splash.title = Label("Title", root, "AXIS FOOTBALL");
		splash.altText = Label("AltText", root, "Presented by the developers");
	}
}
