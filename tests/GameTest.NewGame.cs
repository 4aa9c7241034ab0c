using System;
using System.IO;
using UnityEngine;

/// <summary>
/// A new game as a user starts it: Play and New Game in the main menu, the pony creator's name
/// and profile, Next, the scenario and farm, Play, and the farm's loading screen until the game
/// has started.
/// </summary>
public abstract partial class GameTest
{
	/// <summary>The couple scenario's second pony gets this name.</summary>
	protected const string PartnerName = "Max";

	/// <summary>
	/// From the main menu to a started game on "(10)Farm": a new pony named name in a new profile,
	/// the scenario and the farm type (0 forest, 1 lake, 2 river; free play offers no farm choice).
	/// The couple scenario adds a second pony, PartnerName, of the other sex.
	/// </summary>
	protected void NewGame(string name = "Bella", string profile = "Anna", PWGlobal.ScenarioType scenario = PWGlobal.ScenarioType.SINGLE, int farmType = 0)
	{
		OpenPonyCreator();
		NameAndNext(name, profile);
		PlayScenario(scenario, farmType);
	}

	/// <summary>Main menu, Play, New Game: the pony creator with its start pony built.</summary>
	protected void OpenPonyCreator()
	{
		Click("UI/MainMenuPanel/Buttons/PlayButton");
		Wait(1.2f);
		Click("UI/PlayPanel/Buttons/NewGameButton");
		StepUntil(() => Application.loadedLevelName == Levels.PonyCreator, 10f, "pony creator");
		StepUntil(() => !PonyCreatorManager.instance.loadIndicator.activeSelf && !PonyCreatorManager.instance.inTransition, 10f, "creator's pony");
	}

	/// <summary>The creator's first panel: the pony's name (and the profile's, unless null) typed, then Next.</summary>
	protected static void NameAndNext(string name, string profile)
	{
		Find("UI/FirstPanel/NameInput").GetComponent<UIInput>().value = name;
		if (profile != null)
		{
			Find("UI/FirstPanel/ProfileInput").GetComponent<UIInput>().value = profile;
		}
		Host.Step();
		Click("UI/FirstPanel/Buttons/NextButton");
		Wait(1.2f);
	}

	/// <summary>The scenario panel: scenario, the couple's second pony, farm, Play, until the game starts on the farm.</summary>
	protected static void PlayScenario(PWGlobal.ScenarioType scenario, int farmType)
	{
		Click("UI/ThirdPanel/Scenarios/" + (int)scenario);
		Wait(1.2f);
		if (scenario == PWGlobal.ScenarioType.COUPLE)
		{
			Click("UI/ThirdPanel/PonyList/ZAddPony");
			Wait(1.2f);
			NameAndNext(PartnerName, null);
		}
		if (scenario != PWGlobal.ScenarioType.FREEPLAY)
		{
			Click("UI/ThirdPanel/FarmChooser/" + farmType);
		}
		Click("UI/ThirdPanel/Buttons/PlayButton");
		StepUntil(() => Application.loadedLevelName == PWGlobal.Location["FARM"], 10f, "farm");
		// LocationManager.StartGame, at the end of the loading screen, ends the loading.
		StepUntil(() => !LoadingManager.instance.loading, 30f, "game start on the farm");
	}

	/// <summary>A new run of the game: the first profile selected, Play and Continue, until its level has loaded.</summary>
	protected void ContinueFirstProfile(string level)
	{
		Restart();
		Click("UI/MainMenuPanel/Buttons/ProfilesButton");
		Wait(2);
		Click("UI/ProfilesPanel/Scroll/Table/0");
		Click("UI/ProfilesPanel/Buttons/SelectButton");
		Wait(2);
		Click("UI/MainMenuPanel/Buttons/PlayButton");
		Wait(2);
		Click("UI/PlayPanel/Buttons/ContinueButton");
		StepUntil(() => Application.loadedLevelName == level, 10f, level);
	}

	/// <summary>The one save, edited as a longer game would have left it, then Continue until its level has started.</summary>
	protected void ContinueEdited(string level, Action<GameContainer> edit)
	{
		string file = Xunit.Assert.Single(Directory.GetFiles(Path.Combine(Persistent, "Save")));
		GameContainer save = Saved();
		edit(save);
		File.WriteAllText(file, XmlSerializationHelper.SerializeObject(save, typeof(GameContainer)));
		ContinueFirstProfile(level);
		StepUntil(() => !LoadingManager.instance.loading, 30f, level);
	}

	/// <summary>Frames until done holds, at most seconds of game time.</summary>
	protected static void StepUntil(Func<bool> done, float seconds, string what)
	{
		for (int frame = 0; !done(); frame++)
		{
			if (frame > seconds * 30f)
			{
				throw new InvalidOperationException("no " + what + " after " + seconds + " s");
			}
			Host.Step();
		}
	}
}
