using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FarmTests : GameTest
{
	[Fact]
	public void PlaceAndRemoveThingsThenSaveAndLoad()
	{
		NewGame();
		Host.PressKey(KeyCode.C);
		Wait(2);
		Assert.True(BuildManager.instance.building);
		Place("4_Stables", "0_Stable", new Vector3(4, 0, 4));
		Place("3_Equipment", "6_Well", new Vector3(6.2f, 0, 4));
		GeneralInfo info = DataManager.instance.gc.info;
		Assert.Equal(10000 - 1000 - 300, info.money);
		Assert.Equal(1, info.wellCount);

		// The destroy tool (which drops the picked thing) gives back half the price.
		Click("UI/Build/Categories/Destroy");
		Assert.Equal(new Vector3(6, 0, 4), Find("Grid/Well").transform.position);
		Assert.Equal(1, Find("Grid/Well").GetComponent<BuildedItemData>().id);
		Click("Grid/Well");
		Assert.Equal(10000 - 1000 - 300 + 150, info.money);
		Assert.Equal(0, info.wellCount);
		Transform points = Find("UI/FloatingPoints").transform;
		Assert.Equal("+150", points.GetChild(points.childCount - 1).GetComponent<UILabel>().text);

		// Leaving build mode saves, and so does quitting in it; a thing picked but not placed is
		// not saved either way.
		Pick("0_Decorations", "0_Statue");
		Host.PressKey(KeyCode.C);
		Wait(2);
		Assert.Single(Saved().buildedItems);
		Host.PressKey(KeyCode.C);
		Wait(2);
		Pick("0_Decorations", "0_Statue");
		Application.Quit();
		Host.Step(3);
		Assert.True(Host.HasQuit);
		GameContainer saved = Saved();
		BuildedItem stable = Assert.Single(saved.buildedItems);
		Assert.Equal("Stable", stable.name);
		Assert.Equal(0, stable.id);
		Assert.Equal(new Vector3(4, 0, 4), stable.position);
		Assert.Equal(2, stable.farmCapacity);
		Assert.Equal(8850, saved.info.money);
		Assert.Equal(2, saved.info.lastBuildedItemId);
		AssertNoErrors();

		Continue();
		Transform grid = Find("Grid").transform;
		Assert.Equal(1, grid.childCount);
		Assert.Equal(new Vector3(4, 0, 4), grid.GetChild(0).position);
		Assert.Equal(0, grid.GetChild(0).GetComponent<BuildedItemData>().id);
		Assert.Equal(8850, DataManager.instance.gc.info.money);
		AssertNoErrors();
	}

	[Fact]
	public void SleepInAStableUntilRested()
	{
		NewGame();
		BuildAndLeave("4_Stables", "0_Stable", new Vector3(4, 0, 4));
		// Some hours awake at 3x make the pony tired.
		Click("UI/Speed/3x");
		Wait(15);
		Pony pony = DataManager.instance.gc.ponies[0];
		Assert.True(pony.energy < 90);

		Click("Grid/Stable");
		Wait(2);
		Assert.True(Find("UI/Actions/SleepStart").activeSelf);
		Click("UI/Actions/SleepStart/OkButton");
		GameObject stable = Find("Grid/Stable");
		Assert.Equal(1, pony.sleeping);
		Assert.Equal(1, stable.GetComponent<BuildedItemData>().poniesInside);
		Assert.False(Find("Pony0").activeSelf);
		Assert.Same(stable, Camera.main.GetComponent<CameraController>().target);
		Assert.Equal(4, TimeManager.instance.state);

		// Energy comes back at the sleep speed; past 100 the pony wakes up.
		StepUntil(() => pony.sleeping == 0, 30f, "waking up");
		Assert.Equal(100, pony.energy);
		Assert.Equal(0, stable.GetComponent<BuildedItemData>().poniesInside);
		Assert.True(Find("Pony0").activeSelf);
		Assert.Same(Find("Pony0"), Camera.main.GetComponent<CameraController>().target);
		Assert.Equal(3, TimeManager.instance.state);
		AssertNoErrors();
	}

	[Fact]
	public void GrowAndPickACrop()
	{
		NewGame();
		BuildAndLeave("3_Equipment", "3_Tomatoes", new Vector3(4, 0, 4));
		GameObject bed = Find("Grid/Tomatoes");
		// At 3x a game day takes 80 s; the tomatoes are ripe a day after planting.
		Click("UI/Speed/3x");
		Wait(60);
		Assert.False(Find("Grid/Tomatoes/Ripe").activeSelf);
		Wait(25);
		Assert.True(Find("Grid/Tomatoes/Ripe").activeSelf);

		Click("Grid/Tomatoes");
		Wait(2);
		Click("UI/Actions/PickupPlant/OkButton");
		BackpackItem tomatoes = Assert.Single(DataManager.instance.gc.backpack.backpackItems);
		Assert.Equal((int)PWGlobal.PlantType.TOMATO, tomatoes.id);
		Assert.Equal(5, tomatoes.quantity);
		Assert.False(Find("Grid/Tomatoes/Ripe").activeSelf);
		Assert.Equal(0, bed.GetComponent<PlantGrowController>().ripePlant);
		AssertNoErrors();
	}

	[Fact]
	public void SwitchPonies()
	{
		NewGame("Bella", "Anna", PWGlobal.ScenarioType.COUPLE);
		// Bella's gold medal in the memory game, in her achievements.
		DataManager.instance.gc.ponies[0].medalMemory = 3;
		ToggleAchievements(true);
		Assert.Equal("MemoBowl1", AchievementsManager.instance.memory.spriteName);
		ToggleAchievements(false);
		Click("UI/Hud/PonyListButton");
		Wait(1.5f);
		Assert.Equal(new[] { "Bella", PartnerName }, Enumerable.Range(0, 2).Select(i => Label("UI/PonyList/Content/Grid/" + i + "/Name")));
		Click("UI/PonyList/Content/Grid/1");
		Assert.Equal(1, DataManager.instance.gc.info.activePony);
		Assert.Same(Find("Pony1"), Camera.main.GetComponent<CameraController>().target);
		Assert.Equal(PartnerName, Label("UI/Hud/NameLabel"));
		Assert.False(Find("Pony0").GetComponent<PonyMovementController>().enabled);

		// A click on the ground now walks the other pony.
		Vector3 bella = Find("Pony0").transform.position;
		Click("Ground", new Vector3(6, 0, 4));
		Wait(5);
		Assert.Equal(new Vector3(6, 0, 4), Find("Pony1").transform.position);
		Assert.Equal(bella, Find("Pony0").transform.position);

		// The stallion has no medal and no cilia; Bella, switched back to, has her cilia again.
		ToggleAchievements(true);
		Assert.NotEqual("MemoBowl1", AchievementsManager.instance.memory.spriteName);
		ToggleAchievements(false);
		Assert.False(Find("UI/PonyLookManager/Pony/pony_cilia").activeSelf);
		Click("UI/PonyList/Content/Grid/0");
		Assert.True(Find("UI/PonyLookManager/Pony/pony_cilia").activeSelf);
		AssertNoErrors();
	}

	/// <summary>The achievements key, until the cabinet is open or closed.</summary>
	static void ToggleAchievements(bool open)
	{
		Host.PressKey(KeyCode.A);
		StepUntil(() => AchievementsManager.instance.achievements == open && !InterfaceManager.instance.inTransition, 5f, "achievements");
	}

	/// <summary>In build mode: a category and one of its things.</summary>
	static void Pick(string category, string item)
	{
		Click("UI/Build/Categories/" + category);
		Wait(2.5f);
		Click("UI/Build/Items/" + category + "/" + item);
	}

	/// <summary>A thing picked, and a click on the ground where it goes.</summary>
	static void Place(string category, string item, Vector3 where)
	{
		Pick(category, item);
		Click("Ground", where);
	}

	static void BuildAndLeave(string category, string item, Vector3 where)
	{
		Host.PressKey(KeyCode.C);
		Wait(2);
		Place(category, item, where);
		Host.PressKey(KeyCode.C);
		Wait(2);
	}

	/// <summary>A new run of the game: the profile chosen, Continue, until the saved farm has started.</summary>
	void Continue()
	{
		ContinueFirstProfile(PWGlobal.Location["FARM"]);
		StepUntil(() => !LoadingManager.instance.loading, 30f, "game start on the farm");
	}
}
