using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each test is a fresh run of the game: its own data folders, a seeded Random, the game's static
/// fields back at their start values (a new process would have them so), and the start's levels
/// up to the main menu.
/// </summary>
public abstract partial class GameTest : IDisposable
{
	static readonly List<KeyValuePair<FieldInfo, object>> startValues = new List<KeyValuePair<FieldInfo, object>>();

	static GameTest()
	{
		foreach (Assembly assembly in new[] { typeof(MainMenuManager).Assembly, typeof(UILabel).Assembly })
		{
			foreach (Type type in assembly.GetTypes())
			{
				if (type.Namespace != null || type.ContainsGenericParameters)
				{
					continue;
				}
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!field.IsInitOnly && !field.IsLiteral)
					{
						startValues.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
					}
				}
			}
		}
	}

	protected readonly string Persistent;
	protected readonly string Streaming;
	readonly string root;
	bool started;

	protected GameTest()
	{
		root = Path.Combine(Path.GetTempPath(), "ponytest-" + Guid.NewGuid().ToString("N"));
		Persistent = Path.Combine(root, "persistent");
		Streaming = Path.Combine(root, "streaming");
		Directory.CreateDirectory(Persistent);
		Directory.CreateDirectory(Streaming);
		Restart();
	}

	/// <summary>Quits (if running) and starts the game again on the same data folders.</summary>
	protected void Restart()
	{
		if (started && !Host.HasQuit)
		{
			Application.Quit();
			Host.Step();
		}
		foreach (KeyValuePair<FieldInfo, object> start in startValues)
		{
			start.Key.SetValue(null, start.Value);
		}
		UnityEngine.Random.seed = 7;
		Levels.Start(Persistent, Streaming);
		started = true;
	}

	public void Dispose()
	{
		Host.Reset();
		try
		{
			Directory.Delete(root, true);
		}
		catch (IOException)
		{
		}
	}

	protected static GameObject Find(string path)
	{
		GameObject go = Host.Find(path);
		if (go == null)
		{
			throw new InvalidOperationException("no object " + path);
		}
		return go;
	}

	/// <summary>A click on the object, at the point where the pointer hits it if given.</summary>
	protected static void Click(string path, Vector3? point = null)
	{
		Host.Click(Find(path), point);
		Host.Step();
	}

	protected static void Wait(float seconds)
	{
		Host.Run(seconds);
	}

	/// <summary>Nothing the console would show as an error: no script threw, no LogError.</summary>
	protected static void AssertNoErrors()
	{
		Xunit.Assert.Empty(Host.Errors);
	}

	/// <summary>The same colour within a column of the colour picker's strip.</summary>
	protected static void AssertColor(Color expected, Color actual)
	{
		Xunit.Assert.Equal(expected.r, actual.r, 0.02);
		Xunit.Assert.Equal(expected.g, actual.g, 0.02);
		Xunit.Assert.Equal(expected.b, actual.b, 0.02);
	}

	/// <summary>The one save file, as the game wrote it.</summary>
	protected GameContainer Saved()
	{
		string file = Xunit.Assert.Single(Directory.GetFiles(Path.Combine(Persistent, "Save")));
		return (GameContainer)XmlSerializationHelper.DeserializeObject(File.ReadAllText(file), typeof(GameContainer));
	}

	protected static string Label(string path)
	{
		return Find(path).GetComponent<UILabel>().text;
	}
}
