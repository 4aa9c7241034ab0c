using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: Unity's part of running the game and no more. It points the data folders at this
/// machine, registers the levels in build order, loads level 0 and then the main menu, and runs
/// frames while standard input, one command a line, stands in for keyboard and mouse.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string persistent = args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "data", "persistent");
		string streaming = args.Length > 1 ? args[1] : Path.Combine(Directory.GetCurrentDirectory(), "data", "streaming");
		Directory.CreateDirectory(persistent);
		Directory.CreateDirectory(streaming);
		Levels.Start(persistent, streaming);

		string line;
		while (!Host.HasQuit && (line = Console.ReadLine()) != null)
		{
			Driver.Execute(line);
		}
		if (!Host.HasQuit)
		{
			// Input has ended: the game quits as a closed window would make it.
			Application.Quit();
			Host.Step();
		}
		return 0;
	}
}
