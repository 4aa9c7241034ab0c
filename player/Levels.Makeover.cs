using UnityEngine;

/// <summary>The makeover studio.</summary>
public static partial class Levels
{
	static void BuildMakeoverStudio()
	{
		Add<SceneFadeInOut>("SceneFadeInOut");
		Add<DataManager>("DataManager");
	}
}
