/*
 * Walks a new game between locations, by teleports and through the quick travel panel, then enters
 * city buildings. After each arrival it compares the pony's position with an exit's SpawnPoint and
 * reads the save's last location, which is the place just left.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TravelTests : GameTest
{
	[Fact]
	public void WalkFromTheFarmToTheCityAndBack()
	{
		NewGame();
		Enter("Teleports/Exit0");
		Arrive("CITY");
		// In through the city's way to the farm, the farm's leaving saved.
		Assert.Equal(Find("Teleports/Exit0/SpawnPoint").transform.position, Find("Pony0").transform.position);
		Assert.Equal(PWGlobal.Location["FARM"], Saved().info.lastLocation);
		// Moved off the spawn point so that the position saved on leaving the city can be told
		// apart from it.
		Find("Pony0").transform.position = new Vector3(5, 0, 5);

		Enter("Teleports/Exit0");
		Arrive("FARM");
		Assert.Equal(Find("Teleports/Exit0/SpawnPoint").transform.position, Find("Pony0").transform.position);
		GameContainer saved = Saved();
		Assert.Equal(PWGlobal.Location["CITY"], saved.info.lastLocation);
		Assert.Equal(new Vector3(5, 0, 5), saved.ponies[0].position);
		AssertNoErrors();
	}

	[Fact]
	public void QuickTravelToTheParkThenTheEntertainmentCenter()
	{
		NewGame();
		Host.PressKey(KeyCode.Q);
		// Waits up to 5 s for the quick travel flag before a button is clicked.
		StepUntil(() => QuickTravelManager.instance.quickTravel, 5f, "quick travel");
		Click("UI/QuickTravel/Panel/Buttons/1PARK");
		Arrive("PARK");
		Assert.Equal(Find("Teleports/Exit0/SpawnPoint").transform.position, Find("Pony0").transform.position);
		Assert.Equal(PWGlobal.Location["FARM"], Saved().info.lastLocation);

		Click("UI/Hud/Buttons/QuickTravel");
		StepUntil(() => QuickTravelManager.instance.quickTravel, 5f, "quick travel");
		Click("UI/QuickTravel/Panel/Buttons/4EC");
		Arrive("EC");
		// From the park: the EC's exit to the park.
		Assert.Equal(Find("Teleports/Exit1/SpawnPoint").transform.position, Find("Pony0").transform.position);
		Assert.Equal(PWGlobal.Location["PARK"], Saved().info.lastLocation);
		AssertNoErrors();
	}

	[Fact]
	public void ClosedBuildingShowsItsHoursOpenOneItsPanel()
	{
		NewGame();
		Enter("Teleports/Exit0");
		Arrive("CITY");
		PonyMovementController pony = Find("Pony0").GetComponent<PonyMovementController>();
		Pony saved = DataManager.instance.gc.ponies[0];

		// A hungry pony is not in the mood for the makeover studio, and can walk on afterwards.
		saved.hunger = 0;
		Wait(1);
		Enter("MakeoverStudioDoor");
		Wait(2);
		Assert.True(Find("UI/Building/InfoWindow").activeSelf);
		Click("UI/Building/InfoWindow/ExitButton");
		Wait(1);
		Assert.True(pony.canMove);
		saved.hunger = 100;

		// Past noon the disco (20:00 - 4:00) is closed.
		Enter("Buildings/Disco/Door");
		Wait(2);
		Assert.True(Find("UI/Building/OpenHoursPanel").activeSelf);
		Assert.Equal("20:00 - 4:00", Label("UI/Building/OpenHoursPanel/HoursLabel"));
		Assert.False(Find("UI/Building/BuildingPanel").activeSelf);
		// The disco's slot stays 0 because the closed door showed only its hours, while the cafe's
		// slot turns 1 once its panel opens.
		Assert.Equal(0, saved.tutBuildingsVisited[3]);
		Assert.False(pony.canMove);
		Click("UI/Building/OpenHoursPanel/ExitButton");
		Wait(1);
		Assert.True(pony.canMove);

		Enter("Buildings/Cafe/Door");
		Wait(2);
		Assert.True(Find("UI/Building/BuildingPanel").activeSelf);
		Assert.True(Find("UI/Building/BuildingPanel/Cafe").activeSelf);
		Assert.Equal("CITY_BUILDING_CAFE", Label("UI/Building/BuildingPanel/NameLabel"));
		Assert.Equal(1, saved.tutBuildingsVisited[1]);
		// Hot keys stay blocked while a building panel is open.
		Assert.True(HotKeyManager.instance.blockKeys);
		Click("UI/Building/BuildingPanel/ExitButton");
		Wait(1);
		Assert.True(pony.canMove);
		AssertNoErrors();
	}
}
