using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Standard input as keyboard and mouse, one command a line:
///   key KEYCODE | click PATH | wait SECONDS | input PATH TEXT | slider PATH VALUE |
///   label PATH | trigger PATH OTHERPATH | quit
/// PATH is an object's name or its "a/b/c" path. Each command is followed by one frame.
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
		string arg = words.Length > 1 ? words[1] : "";
		string rest = words.Length > 2 ? words[2] : "";
		switch (words[0])
		{
		case "key":
			Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
			break;
		case "click":
			if (Find(arg) != null)
			{
				Host.Click(Find(arg));
			}
			break;
		case "wait":
			Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
			return;
		case "input":
			if (Find(arg) != null)
			{
				Find(arg).GetComponent<UIInput>().value = rest;
			}
			break;
		case "slider":
			if (Find(arg) != null)
			{
				Find(arg).GetComponent<UISlider>().value = float.Parse(rest, CultureInfo.InvariantCulture);
			}
			break;
		case "label":
			if (Find(arg) != null)
			{
				Console.WriteLine(arg + ": " + Find(arg).GetComponent<UILabel>().text);
			}
			break;
		case "trigger":
			if (Find(arg) != null && Find(rest) != null)
			{
				Find(arg).SendMessage("OnTriggerEnter", Find(rest).GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
			}
			break;
		case "quit":
			Application.Quit();
			break;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			return;
		}
		Host.Step();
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
}
