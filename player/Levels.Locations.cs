using UnityEngine;

/// <summary>The farm and the five other locations.</summary>
public static partial class Levels
{
	static void BuildLocation(string name)
	{
		Add<SceneFadeInOut>("SceneFadeInOut");
		Add<DataManager>("DataManager");
	}
}
