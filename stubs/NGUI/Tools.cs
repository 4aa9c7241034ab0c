// Stand-in for the NGUI UI package: NGUITools (AddChild), RealTime (unscaled time) and Localization
// (the current language and the text of a key in it).
using System.Collections.Generic;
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

/// <summary>The texts by key, one per known language; the "KEY" row names the languages. Get answers the
/// key itself where the current language has no text for it (no game text is loaded here).</summary>
public static class Localization
{
	public static Dictionary<string, string[]> dictionary = new Dictionary<string, string[]>();
	static string mLanguage;

	static Localization() { Host.Resetting += () => mLanguage = null; }

	public static string[] knownLanguages
	{
		get { string[] names; return dictionary.TryGetValue("KEY", out names) ? names : new string[0]; }
	}

	public static string language
	{
		get { return mLanguage == null && knownLanguages.Length > 0 ? knownLanguages[0] : mLanguage; }
		set { mLanguage = value; }
	}

	public static string Get(string key)
	{
		string[] texts;
		int index = System.Array.IndexOf(knownLanguages, language);
		if (key != null && index >= 0 && dictionary.TryGetValue(key, out texts) && index < texts.Length && !string.IsNullOrEmpty(texts[index])) return texts[index];
		return key;
	}
}
