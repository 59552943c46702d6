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
		PlayerPrefs.path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		PlayerPrefs.Reload();
		Engine.BeginScene();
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
