using System.IO;
using UnityEngine;
using Xunit;

public class ScenarioTests : GameTest
{
	[Fact]
	public void AChampionsFirstGameAimsAtSportAndEndsWithEveryMedal()
	{
		// The first game of all: the Save folder is not there yet.
		Assert.False(Directory.Exists(Path.Combine(Persistent, "Save")));
		NewGame("Bella", "Anna", PWGlobal.ScenarioType.SPORTSCHAMPION);
		GameContainer save = Saved();
		Assert.Equal("0000", save.gameId);
		Assert.Equal("ASPIRATION_SPORTSCHAMPION", save.ponies[0].aspirations);
		Assert.Equal(new[] { 200, 200, 0 }, new[] { save.ponies[0].condition, save.ponies[0].sociability, save.ponies[0].knowledge });
		Assert.Equal(0, DataManager.instance.gc.info.scenarioProgress);
		Application.Quit();
		Host.Step(3);

		// The save after a long game: gold in every minigame and ten contests won.
		ContinueEdited(PWGlobal.Location["FARM"], edited =>
		{
			Pony pony = edited.ponies[0];
			pony.medalMemory = pony.medalPuzzle = pony.medalMaze = pony.medalRunner = pony.medalJewels = 3;
			pony.wonContests = 10;
		});
		Wait(1.2f);
		Assert.Equal(100, DataManager.instance.gc.info.scenarioProgress);
		Assert.Equal("CHAMPION", Label("UI/ScenarioSummary/TypeLabel"));
		Assert.Equal(Vector3.one, Find("UI/ScenarioSummary").transform.localScale);
		AssertNoErrors();
	}
}
