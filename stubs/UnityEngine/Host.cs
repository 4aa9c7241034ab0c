// Stand-in for the Unity engine (UnityEngine): Host, not Unity API. What the player and the tests use
// in Unity's place: the level table, running frames, keys and the pointer, and a reset between tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		internal static GameObject pointed;
		internal static Vector3? spot;

		public static string PersistentDataPath = "";
		public static string StreamingAssetsPath = "";
		public static Action<string> Log = Console.WriteLine;
		/// <summary>The errors Unity's console would count: exceptions thrown by scripts, Debug.LogError/LogException, engine errors.</summary>
		public static readonly List<string> Errors = new List<string>();
		public static bool HasQuit { get; internal set; }
		/// <summary>Run on Reset, for other stand-ins' global state.</summary>
		public static event Action Resetting;

		public static void Reset()
		{
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			pointed = null;
			spot = null;
			HasQuit = false;
			Errors.Clear();
			Application.loadedLevelName = "";
			Application.loadedLevel = -1;
			if (Resetting != null) Resetting();
		}

		/// <summary>Adds a level; its build index is the registration order.</summary>
		public static void RegisterLevel(string name, Action build) { Engine.levels.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames && !HasQuit; i++) Engine.Frame();
		}

		/// <summary>Runs that many real seconds of frames.</summary>
		public static void Run(float seconds) { Step((int)Math.Round(seconds / Time.step)); }

		/// <summary>The key is down during the next frame.</summary>
		public static void PressKey(KeyCode key) { Input.pressed.Add(key); }
		public static void HoldKey(KeyCode key, bool down) { if (down) Input.held.Add(key); else Input.held.Remove(key); }

		/// <summary>Input.mousePosition and Physics.Raycast answer this object from now on (null: none), at the
		/// point given, else at the object's position.</summary>
		public static void PointAt(GameObject go, Vector3? point = null) { pointed = go; spot = point; }
		internal static Vector3 Pointer { get { return pointed == null ? Vector3.zero : spot ?? pointed.transform.position; } }

		/// <summary>A click as the UI camera makes it: OnPress(true), OnPress(false), OnClick where the UI camera
		/// lets it through; the pointer is on the object (at the point, if given), the button is down during the
		/// next frame and up the frame after. A button still down from before comes up first, in a frame of its own.</summary>
		public static void Click(GameObject go, Vector3? point = null)
		{
			Press(go, point);
			if (!global::UICamera.Receives(go)) return;
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>A drag: the button pressed on the object (a frame), held while the pointer moves dx, which
		/// Input.GetAxis("Mouse X") answers (a frame), and released during the next frame.</summary>
		public static void Drag(GameObject go, float dx)
		{
			Press(go, null);
			Step();
			PressKey(KeyCode.Mouse0);
			Input.moveX = dx;
			Step();
		}

		static void Press(GameObject go, Vector3? point)
		{
			if (Input.GetMouseButton(0)) Step();
			PointAt(go, point);
			PressKey(KeyCode.Mouse0);
		}

		/// <summary>A live object by name or "a/b/c" path, inactive ones too; null if none.</summary>
		public static GameObject Find(string path) { return Engine.Find(path, true); }
	}
}
