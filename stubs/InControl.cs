/*
 * Stand-in for the InControl input library (InControl: InputManager, InputDevice, TouchManager).
 * The only device is the touch device: a finger held on the left half of the screen is a virtual
 * stick whose direction runs from where the finger went down to where it is, one stick radius
 * being full tilt.
 */
using System.Linq;
using UnityEngine;

namespace InControl
{
	public class InputDevice
	{
		public static readonly InputDevice Null = new InputDevice();
		public Vector2 Direction;
	}

	public static class TouchManager
	{
		public static bool ControlsEnabled = true;
		public static float stickRadius = 100f;
		public static readonly InputDevice Device = new InputDevice();
		static int finger = -1;
		static Vector2 origin;

		internal static void Refresh()
		{
			Touch[] touches = Input.touches;
			if (!touches.Any(t => t.fingerId == finger && t.phase != TouchPhase.Ended)) finger = -1;
			if (finger < 0)
			{
				Device.Direction = Vector2.zero;
				if (!ControlsEnabled) return;
				foreach (Touch t in touches)
					if (t.phase == TouchPhase.Began && t.position.x <= Screen.width / 2f) { finger = t.fingerId; origin = t.position; }
				return;
			}
			Vector2 d = (touches.First(t => t.fingerId == finger).position - origin) / stickRadius;
			Device.Direction = d.magnitude > 1 ? d / d.magnitude : d;
		}
	}

	public static class InputManager
	{
		public static InputDevice ActiveDevice { get { TouchManager.Refresh(); return TouchManager.Device; } }
	}
}
