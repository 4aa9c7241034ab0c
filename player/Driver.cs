using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Standard input as keyboard and mouse, one command a line:
///   key KEYCODE | click PATH [X Y Z] | drag PATH DX | wait SECONDS | input PATH TEXT |
///   slider PATH VALUE | show PATH | trigger PATH OTHERPATH | quit
/// PATH is an object's name or its "a/b/c" path; the last one on a line takes the rest of the line
/// but the numbers the command ends with, so names may hold spaces. Each command is followed by one
/// frame. A mistake prints a line; a script's exception is logged and counted, as the engine does.
/// </summary>
public static class Driver
{
	public static void Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return;
		}
		bool frame = true;
		try
		{
			frame = Command(words);
		}
		catch (Exception e)
		{
			// A script's exception, thrown out of what the command set off.
			Debug.LogException(e);
		}
		if (frame)
		{
			Host.Step();
		}
	}

	/// <summary>Runs the command; false for those that are not followed by a frame.</summary>
	static bool Command(string[] words)
	{
		string arg = words.Length > 1 ? words[1] : "";
		string rest = words.Length > 2 ? words[2] : "";
		string path = (arg + " " + rest).Trim();
		float[] numbers;
		KeyCode key;
		switch (words[0])
		{
		case "key":
			if (Enum.TryParse(arg, true, out key) && Enum.IsDefined(typeof(KeyCode), key))
			{
				Host.PressKey(key);
			}
			else
			{
				Console.WriteLine("no key: " + arg);
			}
			break;
		case "click":
			numbers = Numbers(ref path, 3);
			if (Live(path) != null)
			{
				Host.Click(Live(path), numbers == null ? (Vector3?)null : new Vector3(numbers[0], numbers[1], numbers[2]));
			}
			break;
		case "drag":
			numbers = Numbers(ref path, 1);
			if (Wanted(numbers, "drag PATH DX") && Live(path) != null)
			{
				Host.Drag(Live(path), numbers[0]);
			}
			break;
		case "wait":
			numbers = Numbers(ref path, 1);
			if (Wanted(numbers, "wait SECONDS"))
			{
				Host.Run(numbers[0]);
			}
			return false;
		case "input":
			if (Live(arg) != null)
			{
				Live(arg).GetComponent<UIInput>().value = rest;
			}
			break;
		case "slider":
			numbers = Numbers(ref path, 1);
			if (Wanted(numbers, "slider PATH VALUE") && Live(path) != null)
			{
				Live(path).GetComponent<UISlider>().value = numbers[0];
			}
			break;
		case "show":
			if (Find(path) != null)
			{
				Console.WriteLine(path + ": " + Show(Find(path)));
			}
			break;
		case "trigger":
			GameObject go = Live(arg), other = go != null ? Live(rest) : null;
			if (other != null)
			{
				Collider2D[] flat = other.GetComponents<Collider2D>();
				go.SendMessage("OnTriggerEnter", other.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
				if (flat.Length > 0)
				{
					go.SendMessage("OnTriggerEnter2D", flat[0], SendMessageOptions.DontRequireReceiver);
				}
			}
			break;
		case "quit":
			Application.Quit();
			break;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			return false;
		}
		return true;
	}

	static GameObject Find(string path)
	{
		GameObject go = Host.Find(path);
		if (go == null)
		{
			Console.WriteLine("no object: " + path);
		}
		return go;
	}

	/// <summary>The object, where it is there and active, to act on.</summary>
	static GameObject Live(string path)
	{
		GameObject go = Find(path);
		if (go != null && !go.activeInHierarchy)
		{
			Console.WriteLine("inactive: " + path);
			return null;
		}
		return go;
	}

	/// <summary>The last count words of the text as numbers, taken off it; null where they are not numbers.</summary>
	static float[] Numbers(ref string text, int count)
	{
		string[] words = text.Split(' ');
		float[] numbers = new float[count];
		for (int i = 0; i < count; i++)
		{
			if (words.Length < count || !float.TryParse(words[words.Length - count + i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
			{
				return null;
			}
		}
		text = string.Join(" ", words, 0, words.Length - count).Trim();
		return numbers;
	}

	/// <summary>Whether the numbers are there; if not, a line saying what the command wants.</summary>
	static bool Wanted(float[] numbers, string usage)
	{
		if (numbers == null)
		{
			Console.WriteLine("a number is wanted: " + usage);
		}
		return numbers != null;
	}

	/// <summary>What a user sees of the object: whether it is active, its label's text, its slider's or
	/// progress bar's value, its toggle's state and its sprite's name.</summary>
	static string Show(GameObject go)
	{
		string seen = "";
		foreach (UILabel label in go.GetComponents<UILabel>())
		{
			seen += ", label \"" + label.text + "\"";
		}
		foreach (UIProgressBar bar in go.GetComponents<UIProgressBar>())
		{
			seen += ", value " + bar.value.ToString(CultureInfo.InvariantCulture);
		}
		foreach (UIToggle toggle in go.GetComponents<UIToggle>())
		{
			seen += ", toggle " + (toggle.value ? "on" : "off");
		}
		foreach (UISprite sprite in go.GetComponents<UISprite>())
		{
			seen += ", sprite \"" + sprite.spriteName + "\"";
		}
		return (go.activeInHierarchy ? "active" : "inactive") + (seen == "" ? ", no label, value, toggle or sprite" : seen);
	}
}
