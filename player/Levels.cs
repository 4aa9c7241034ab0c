using System;
using UnityEngine;

/// <summary>
/// The level table in build order, and the small helpers the level builders use. There are no
/// scene files: each level is built in code with its root scripts, the few inspector values the
/// code cannot run without, and the inspector links (onClick, onChange, onFinished) the jobs go
/// through. Everything else a script's fields point at is made blank by the engine stand-in.
/// </summary>
public static partial class Levels
{
	public const string Boot = "Boot";
	public const string MainMenu = "MainMenu";
	public const string PonyCreator = "(04)PonyCreator";
	public const string MakeoverStudio = "(16)MakeoverStudio";

	public static void Register()
	{
		Host.RegisterLevel(Boot, BuildBoot);
		Host.RegisterLevel(MainMenu, BuildMainMenu);
		Host.RegisterLevel(PonyCreator, BuildPonyCreator);
		foreach (string key in new[] { "FARM", "CITY", "PARK", "EC", "PONDS", "FOREST" })
		{
			string name = PWGlobal.Location[key];
			Host.RegisterLevel(name, () => BuildLocation(name));
		}
		Host.RegisterLevel(MakeoverStudio, BuildMakeoverStudio);
		foreach (string name in new[] { "Memory", "Puzzle", "Maze", "Runner", "JewelsFinal" })
		{
			string minigame = name;
			Host.RegisterLevel(minigame, () => BuildMinigame(minigame));
		}
		Host.RegisterLevel("Demo", BuildDemo);
	}

	/// <summary>
	/// What Unity does at start-up: a clean engine, the data folders, level 0 (the persistent
	/// objects), then the main menu.
	/// </summary>
	public static void Start(string persistentDataPath, string streamingAssetsPath)
	{
		Host.Reset();
		Host.PersistentDataPath = persistentDataPath;
		Host.StreamingAssetsPath = streamingAssetsPath;
		Register();
		Application.LoadLevel(0);
		Host.Step(2);
		Application.LoadLevel(MainMenu);
		Host.Step(2);
	}

	// ---- helpers for the level builders ----

	/// <summary>The main camera, tagged as Camera.main finds it.</summary>
	public static GameObject MainCamera(string path = "Main Camera")
	{
		GameObject camera = Obj(path);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera;
	}

	/// <summary>An object at a "a/b/c" path, made with its parents where they are missing.</summary>
	public static GameObject Obj(string path)
	{
		Transform parent = null;
		foreach (string part in path.Split('/'))
		{
			Transform found = null;
			if (parent == null)
			{
				GameObject root = Host.Find(part);
				found = root != null && root.transform.parent == null ? root.transform : null;
			}
			else
			{
				for (int i = 0; i < parent.childCount; i++)
				{
					if (parent.GetChild(i).name == part)
					{
						found = parent.GetChild(i);
					}
				}
			}
			if (found == null)
			{
				found = new GameObject(part).transform;
				found.parent = parent;
			}
			parent = found;
		}
		return parent.gameObject;
	}

	/// <summary>A component on the object at path, added where it is missing.</summary>
	public static T Add<T>(string path) where T : Component
	{
		GameObject go = Obj(path);
		T c = go.GetComponent<T>();
		return c != null && c.gameObject == go ? c : go.AddComponent<T>();
	}

	/// <summary>
	/// A part's option toggles named by index, first to end - 1, each calling target's
	/// OnChangeDetailOption; hidden until its option is picked.
	/// </summary>
	public static GameObject OptionsRoot(string path, MonoBehaviour target, int first, int end, int group)
	{
		for (int i = first; i < end; i++)
		{
			Toggle(path + "/" + i, target, "OnChangeDetailOption", group);
		}
		GameObject root = Obj(path);
		root.SetActive(false);
		return root;
	}

	/// <summary>The colour picker: a strip width columns wide, its slider picking the colour.</summary>
	public static GameObject ColorPickerAt(string path, int width)
	{
		ColorPicker picker = Add<ColorPicker>(path);
		picker.width = width;
		picker.height = 16;
		Tween<TweenScale>(path, null, null);
		Slider(path + "/Slider", picker, "ChangeColor");
		Add<UISprite>(path + "/Slider/Thumb");
		Add<UITexture>(path + "/Slider/Texture");
		return picker.gameObject;
	}

	/// <summary>A button whose onClick calls target's method, as the inspector would link it.</summary>
	public static UIButton Button(string path, MonoBehaviour target, string method)
	{
		UIButton button = Add<UIButton>(path);
		EventDelegate.Add(button.onClick, new EventDelegate(target, method));
		return button;
	}

	/// <summary>A toggle whose onChange calls target's method.</summary>
	public static UIToggle Toggle(string path, MonoBehaviour target, string method, int group = 0)
	{
		UIToggle toggle = Add<UIToggle>(path);
		toggle.group = group;
		if (target != null)
		{
			EventDelegate.Add(toggle.onChange, new EventDelegate(target, method));
		}
		return toggle;
	}

	/// <summary>A slider whose onChange calls target's method.</summary>
	public static UISlider Slider(string path, MonoBehaviour target, string method)
	{
		UISlider slider = Add<UISlider>(path);
		EventDelegate.Add(slider.onChange, new EventDelegate(target, method));
		return slider;
	}

	/// <summary>A tween's onFinished linked to target's method.</summary>
	public static T Tween<T>(string path, MonoBehaviour target, string method) where T : UITweener
	{
		T tween = Add<T>(path);
		// A panel tween waits for its Toggle or Play, as in the scenes.
		tween.enabled = false;
		if (target != null)
		{
			EventDelegate.Add(tween.onFinished, new EventDelegate(target, method));
		}
		return tween;
	}
}
