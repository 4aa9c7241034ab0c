using UnityEngine;

/// <summary>The pony creator.</summary>
public static partial class Levels
{
	static void BuildPonyCreator()
	{
		Add<SceneFadeInOut>("SceneFadeInOut");
		Add<MusicManager>("MusicManager");
		Add<DataManager>("DataManager");
	}
}
