// Stand-in for the Unity engine (UnityEngine): Input. The host presses and holds keys and the mouse
// button for the next frame and points at objects; the mouse moves only in the host's drags (the
// "Mouse X" axis); there are no touches.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Escape = 27, A = 97, B = 98, C = 99, M = 109, N = 110, P = 112, Q = 113, S = 115,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Mouse0 = 323
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
		static HashSet<KeyCode> now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		internal static float moveX;
		static float mouseX;

		internal static void NextFrame()
		{
			before = now;
			now = new HashSet<KeyCode>(held);
			now.UnionWith(pressed);
			pressed.Clear();
			mouseX = moveX;
			moveX = 0f;
		}

		internal static void Reset()
		{
			held.Clear();
			pressed.Clear();
			now.Clear();
			before.Clear();
			moveX = mouseX = 0f;
		}

		public static bool GetKey(KeyCode key) { return now.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return now.Contains(key) && !before.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !now.Contains(key) && before.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		/// <summary>The point the host points at, as the pointer; zero when none.</summary>
		public static Vector3 mousePosition { get { return Host.Pointer; } }
		public static float GetAxis(string axisName) { return axisName == "Mouse X" ? mouseX : 0f; }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}
}
