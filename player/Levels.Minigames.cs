using UnityEngine;

/// <summary>The minigame levels: the shared frame and each game's own scripts.</summary>
public static partial class Levels
{
	static void BuildMinigame(string name)
	{
		Add<SceneFadeInOut>("SceneFadeInOut");
		Add<DataManager>("DataManager");
	}
}
