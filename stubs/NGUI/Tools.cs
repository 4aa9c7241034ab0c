// Stand-in for the NGUI UI package: NGUITools (AddChild), RealTime (unscaled time) and Localization
// (the language table, the current language and the text of a key in it).
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class NGUITools
{
	/// <summary>A copy of the prefab under the parent, at its origin, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}

/// <summary>Time that runs on while Time.timeScale is 0.</summary>
public static class RealTime
{
	public static float time { get { return Time.realtimeSinceStartup; } }
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

/// <summary>The texts by key, one per known language, read as NGUI reads its Localization resource: here
/// the CSV Localization.csv next to the game, whose "KEY" row names the languages. Get answers the key
/// itself where the current language has no text for it. The language set is stored as NGUI stores it,
/// under "Language", in the prefs the game reads it back from.</summary>
public static class Localization
{
	public static Dictionary<string, string[]> dictionary = Load();
	static string mLanguage;

	static Dictionary<string, string[]> Load()
	{
		Dictionary<string, string[]> texts = new Dictionary<string, string[]>();
		foreach (string line in File.ReadAllLines(Path.Combine(Path.GetDirectoryName(typeof(Localization).Assembly.Location), "Localization.csv")))
		{
			string[] cells = line.Split(',');
			texts[cells[0]] = cells[1..];
		}
		return texts;
	}

	static Localization() { Host.Resetting += () => mLanguage = null; }

	public static string[] knownLanguages
	{
		get { string[] names; return dictionary.TryGetValue("KEY", out names) ? names : new string[0]; }
	}

	public static string language
	{
		get { return mLanguage == null && knownLanguages.Length > 0 ? knownLanguages[0] : mLanguage; }
		set { mLanguage = value; PreviewLabs.PlayerPrefs.SetString("Language", value); }
	}

	public static string Get(string key)
	{
		string[] texts;
		int index = System.Array.IndexOf(knownLanguages, language);
		if (key != null && index >= 0 && dictionary.TryGetValue(key, out texts) && index < texts.Length && !string.IsNullOrEmpty(texts[index])) return texts[index];
		return key;
	}
}
