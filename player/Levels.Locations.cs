using UnityEngine;

/// <summary>The farm and the five other locations.</summary>
public static partial class Levels
{
	static void BuildLocation(string name)
	{
		Add<SceneFadeInOut>("SceneFadeInOut");
		Add<DataManager>("DataManager");

		// Each job's part of a location, in its own file.
		LocationTime(name);
		LocationTravel(name);
		LocationBuildings(name);
		LocationShop(name);
		LocationDialogs(name);
		LocationFarm(name);
		LocationHud(name);
		LocationTutorial(name);
	}

	static partial void LocationTime(string name);
	static partial void LocationTravel(string name);
	static partial void LocationBuildings(string name);
	static partial void LocationShop(string name);
	static partial void LocationDialogs(string name);
	static partial void LocationFarm(string name);
	static partial void LocationHud(string name);
	static partial void LocationTutorial(string name);
}
