/*
 * Test helper: a fresh engine for each test, objects made as a scene would make them, and frames run.
 */
using System;
using UnityEngine;

static class Scene
{
	/// <summary>Clears the engine and the saved settings, and gives each test its own prefs file.</summary>
	public static void Fresh()
	{
		Engine.Reset();
		Physics.Reset();
		Input.Clear();
		UnityEngine.Random.source = new System.Random(1);
		PlayerPrefs.path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		PlayerPrefs.Reload();
		Application.quitRequested = false;
		Application.openedUrls.Clear();
		StoreEvenHandler.didPurchaseGame = false;
		Soomla.Store.StoreEvents.OnItemPurchased = delegate { };
		Soomla.Store.StoreEvents.OnRestoreTransactionsFinished = delegate { };
		Soomla.Store.StoreEvents.OnSoomlaStoreInitialized = delegate { };
		// A fresh process: no script's shared instance is left from the test before.
		foreach (Type t in typeof(GameSetup).Assembly.GetTypes())
			foreach (var f in t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
				if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.IsLiteral) f.SetValue(null, null);
		Engine.BeginScene();
	}

	/// <summary>Starts the game as the host does and lets the splash hand over to the title screen.</summary>
	public static void StartHost()
	{
		Fresh();
		Engine.sceneLoader = Scenes.Load;
		Engine.LoadScene("Splash");
		Run(6f);
	}

	/// <summary>From the start, a quick match of team `user` against team `comp` at difficulty 7.</summary>
	public static GameSetup StartMatch(int user, int comp, string type = "PlayPlayerVsAI")
	{
		StartHost();
		Press("ShowQuickMatchTypes", type, "Hover" + user, "SetTeamChoice", "Hover" + comp, "SelectDifficulty2");
		return UnityEngine.Object.FindObjectOfType<GameSetup>();
	}

	/// <summary>Presses each named on-screen button in turn, with a second after each.</summary>
	public static string Press(params string[] buttons)
	{
		foreach (string b in buttons)
		{
			Program.Run("press", b);
			Run(1f);
		}
		return Program.Screenshot();
	}

	public static GameObject Make(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	public static void Run(float seconds, float step = 1f / 30)
	{
		for (float t = 0; t < seconds; t += step) Engine.Frame(step);
	}
}
