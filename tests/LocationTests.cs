using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LocationTests : GameTest
{
	[Fact]
	public void NewGameComesUpOnTheFarmWithTheHud()
	{
		NewGame("Bella", "Anna", PWGlobal.ScenarioType.SINGLE, 2);

		Assert.Equal("Bella", Label("UI/Hud/NameLabel"));
		Assert.Equal("10000", Label("UI/Hud/MoneyLabel"));
		Assert.Equal(1f, Find("UI/Hud/HungerSlider").GetComponent<UISlider>().value);
		Assert.False(Find("UI/LoadingPanel").activeSelf);
		Assert.False(HotKeyManager.instance.blockKeys);
		// The saved farm type's terrain, and the pony the camera follows.
		Assert.True(Find("Terrains/River").activeSelf);
		Assert.False(Find("Terrains/Forest").activeSelf);
		Assert.Same(Find("Pony0"), Camera.main.GetComponent<CameraController>().target);
		AssertNoErrors();
	}

	[Fact]
	public void QuitInTheCityAndContinueFromTheMenu()
	{
		NewGame("Bella", "Anna", PWGlobal.ScenarioType.SINGLE, 0);
		ToTheCity();
		// A walk at 3x speed, so the hours show on the pony.
		Click("UI/Speed/3x");
		Click("Ground", new Vector3(6, 0, 4));
		Wait(8);
		Vector3 position = Find("Pony0").transform.position;
		Assert.Equal(new Vector3(6, 0, 4), position);
		int hunger = DataManager.instance.gc.ponies[0].hunger;
		Assert.True(hunger < 100);
		string save = Path.Combine(Persistent, "Save");
		// As if the last save were older: quitting renames it with the time of the quit.
		string before = Path.Combine(save, "0000_Save_01012014_120000.xml");
		File.Move(Directory.GetFiles(save).Single(), before);

		Application.Quit();
		Host.Step(3);
		Assert.True(Host.HasQuit);
		string after = Directory.GetFiles(save).Single();
		Assert.StartsWith("0000_Save_", Path.GetFileName(after));
		Assert.NotEqual(before, after);
		GameContainer saved = (GameContainer)XmlSerializationHelper.DeserializeObject(File.ReadAllText(after), typeof(GameContainer));
		Assert.Equal(PWGlobal.Location["CITY"], saved.info.lastLocation);
		Assert.Equal(position, saved.ponies[0].position);
		Assert.Equal(hunger, saved.ponies[0].hunger);
		AssertNoErrors();

		ContinueFirstProfile(PWGlobal.Location["CITY"]);
		// The level's first frame loads the save; its clock then runs on.
		Host.Step();
		Assert.InRange((TimeManager.instance.time - saved.info.dateTimeInfo).TotalMinutes, 0, 1);
		Assert.Equal(hunger, DataManager.instance.gc.ponies[0].hunger);
		Assert.Equal(position, DataManager.instance.gc.ponies[0].position);
		StepUntil(() => !LoadingManager.instance.loading, 30f, "game start in the city");
		Assert.Equal("Bella", Label("UI/Hud/NameLabel"));
		Assert.Equal("10000", Label("UI/Hud/MoneyLabel"));
		Assert.Same(Find("Pony0"), Camera.main.GetComponent<CameraController>().target);
		AssertNoErrors();
	}
}
