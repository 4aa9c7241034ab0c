// Stand-in for the Unity engine (UnityEngine): Host, not Unity API. What the player and the tests use
// in Unity's place: the level table, running frames, keys and the pointer, and a reset between tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		internal static GameObject pointed;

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

		/// <summary>Input.mousePosition and Physics.Raycast answer this object from now on (null: none).</summary>
		public static void PointAt(GameObject go) { pointed = go; }

		/// <summary>A click as the UI camera makes it: OnPress(true), OnPress(false), OnClick where the UI camera
		/// lets it through; the pointer is on the object and the button is down during the next frame.</summary>
		public static void Click(GameObject go)
		{
			PointAt(go);
			PressKey(KeyCode.Mouse0);
			if (!global::UICamera.Receives(go)) return;
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>A live object by name or "a/b/c" path, inactive ones too; null if none.</summary>
		public static GameObject Find(string path) { return Engine.Find(path, true); }
	}
}
