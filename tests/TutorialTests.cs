using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	const string Window = "UI/TutorialWindow";

	[Fact]
	public void TheFarmsHintsLeadOnToTheCitys()
	{
		NewGame("Bella", "Anna", PWGlobal.ScenarioType.TUTORIAL);
		Wait(1.2f);
		Assert.Equal("LOCATION_FARM", Label(Window + "/Title"));
		Assert.Equal(Vector3.one, Find(Window).transform.localScale);
		Assert.True(TutorialManager.instance.tutorial);

		// Not again for the farm; closing it brings the first hint.
		Click(Window + "/DontShowAgain");
		Click(Window + "/CloseButton");
		Wait(2.5f);
		Assert.Equal(1, DataManager.instance.gc.info.tutorialLocationWindow[0]);
		Assert.Equal("TUT_TITLE_1", Label(Window + "/Title"));
		Assert.Equal("TUT_DESC_1", Label(Window + "/Description"));
		Click(Window + "/CloseButton");
		Wait(1.2f);
		Assert.False(TutorialManager.instance.tutorial);
		Assert.Equal(0, DataManager.instance.gc.info.tutorialInfoWindow[1]);

		// Leaving the farm shows hint 12 first; closing it goes on to the city.
		Enter("Teleports/Exit0");
		Wait(1.2f);
		Assert.Equal(PWGlobal.Location["FARM"], Application.loadedLevelName);
		Assert.Equal("TUT_TITLE_12", Label(Window + "/Title"));
		Click(Window + "/CloseButton");
		Arrive("CITY");
		Wait(1.2f);
		Assert.Equal(1, DataManager.instance.gc.ponies[0].tutCityVisited);
		Assert.Equal("LOCATION_CITY", Label(Window + "/Title"));
		Assert.True(TutorialManager.instance.tutorial);
		AssertNoErrors();
	}

	[Fact]
	public void AMillionairesSaveAtItsGoalShowsTheSummaryAndTheTasks()
	{
		NewGame("Bella", "Anna", PWGlobal.ScenarioType.MILLIONAIRE);
		Assert.Equal(0, DataManager.instance.gc.info.scenarioProgress);
		Host.PressKey(KeyCode.P);
		Wait(1.2f);
		Assert.Equal("SCENARIO_MILLIONAIRE_TASK_0", Label("UI/Scenario/Tasks/0/Label"));
		Assert.False(ScenarioManager.instance.scenarioTasks[0].value);
		// Its three tasks only: the language table's NULL hides the other lines.
		Assert.False(ScenarioManager.instance.scenarioTasks[3].gameObject.activeSelf);
		Assert.Equal(0f, Find("UI/Scenario/ProgressSlider").GetComponent<UISlider>().value);
		Host.PressKey(KeyCode.P);
		Wait(1.2f);
		Assert.False(ScenarioManager.instance.scenario);
		Application.Quit();
		Host.Step(3);
		// The save after a long game: a promotion, over half a million, over 50 000 spent on the farm.
		ContinueEdited(PWGlobal.Location["FARM"], save =>
		{
			save.ponies[0].promotions = 1;
			save.info.money = 600000;
			save.info.moneySpendOnFarm = 60000;
		});
		Wait(1.2f);
		Assert.Equal(100, DataManager.instance.gc.info.scenarioProgress);
		Assert.Equal("MILLIONAIRE", Label("UI/ScenarioSummary/TypeLabel"));
		Assert.Equal(Vector3.one, Find("UI/ScenarioSummary").transform.localScale);

		// Go on playing: the summary closes for good, and P shows the scenario's tasks done.
		Click("UI/ScenarioSummary/Buttons/ContinueButton");
		Wait(1.2f);
		Assert.Equal(Vector3.zero, Find("UI/ScenarioSummary").transform.localScale);
		Assert.Equal(1, DataManager.instance.gc.info.scenarioSummaryWindow);
		Host.PressKey(KeyCode.P);
		Wait(1.2f);
		Assert.True(ScenarioManager.instance.scenario);
		Assert.Equal("MILLIONAIRE", Label("UI/Scenario/TypeLabel"));
		Assert.Equal(1f, Find("UI/Scenario/ProgressSlider").GetComponent<UISlider>().value);
		Assert.All(new[] { 0, 1, 2 }, i => Assert.True(ScenarioManager.instance.scenarioTasks[i].value));
		AssertNoErrors();
	}
}
