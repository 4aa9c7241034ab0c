using UnityEngine;

/// <summary>The pony creator and the makeover studio.</summary>
public static partial class Levels
{
	static void BuildPonyCreator()
	{
		Add<SceneFadeInOut>("SceneFadeInOut");
		Add<MusicManager>("MusicManager");
		Add<DataManager>("DataManager");
	}

	static void BuildMakeoverStudio()
	{
		Add<SceneFadeInOut>("SceneFadeInOut");
		Add<DataManager>("DataManager");
	}
}
