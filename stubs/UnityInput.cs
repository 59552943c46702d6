/*
 * Stand-in for the Unity engine's input and screen (UnityEngine: Input, Touch, TouchPhase, KeyCode,
 * Screen, Cursor). The host feeds touches and keys; a touch that began shows Began for one frame,
 * then Moved/Stationary, and Ended for the frame after it is released.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public enum KeyCode { None, Space, Escape, Return, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Mouse0 }

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Input
	{
		static readonly List<Touch> current = new List<Touch>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> queuedDown = new HashSet<KeyCode>(), queuedUp = new HashSet<KeyCode>();
		public static bool multiTouchEnabled = true;

		public static Touch[] touches { get { return current.ToArray(); } }
		public static int touchCount { get { return current.Count; } }
		public static Touch GetTouch(int i) { return current[i]; }
		public static Vector3 mousePosition { get { return current.Count > 0 ? (Vector3)current[0].position : Vector3.zero; } }
		public static bool GetMouseButtonDown(int b) { return b == 0 && current.Any(t => t.phase == TouchPhase.Began); }
		public static bool GetMouseButton(int b) { return b == 0 && current.Any(t => t.phase != TouchPhase.Ended); }
		public static bool GetMouseButtonUp(int b) { return b == 0 && current.Any(t => t.phase == TouchPhase.Ended); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
		public static float GetAxis(string axis) { return 0f; }

		/// <summary>Host: puts a finger down (or moves it) at a screen point.</summary>
		public static void SetTouch(int finger, Vector2 pos)
		{
			int i = current.FindIndex(t => t.fingerId == finger);
			if (i < 0) current.Add(new Touch { fingerId = finger, position = pos, phase = TouchPhase.Began, tapCount = 1 });
			else
			{
				Touch t = current[i];
				t.deltaPosition = pos - t.position;
				t.position = pos;
				if (t.phase != TouchPhase.Began) t.phase = TouchPhase.Moved;
				current[i] = t;
			}
		}
		/// <summary>Host: lifts a finger; the touch shows Ended for the next frame.</summary>
		public static void ReleaseTouch(int finger)
		{
			int i = current.FindIndex(t => t.fingerId == finger);
			if (i < 0) return;
			Touch t = current[i];
			t.phase = TouchPhase.Ended;
			t.deltaPosition = Vector2.zero;
			current[i] = t;
		}
		/// <summary>Host: presses and releases a key during the next frame.</summary>
		public static void PressKey(KeyCode k) { queuedDown.Add(k); queuedUp.Add(k); }

		internal static void BeginFrame()
		{
			down.Clear(); up.Clear();
			foreach (KeyCode k in queuedDown) { down.Add(k); held.Add(k); }
			queuedDown.Clear();
		}
		internal static void EndFrame()
		{
			current.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < current.Count; i++)
			{
				Touch t = current[i];
				if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved) { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; }
				current[i] = t;
			}
			foreach (KeyCode k in queuedUp) { held.Remove(k); up.Add(k); }
			queuedUp.Clear();
		}
		public static void Clear() { current.Clear(); down.Clear(); held.Clear(); up.Clear(); queuedDown.Clear(); queuedUp.Clear(); }
	}
}
