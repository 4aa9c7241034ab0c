using System.IO;
using UnityEngine;
using Xunit;

public class TrialTests : GameTest
{
	[Fact]
	public void PlayTimePastTheLimitEndsInTheDemoLevelAlsoInTheNextRun()
	{
		NewGame();
		// 30 minutes of play on the farm; the trial counts real time, whatever the game speed.
		Wait(29 * 60);
		Assert.Equal(PWGlobal.Location["FARM"], Application.loadedLevelName);
		Wait(2 * 60);
		Assert.Equal("Demo", Application.loadedLevelName);

		// The play time is kept on quit, so the next run goes to Demo as soon as a counted level loads.
		Restart();
		Assert.True(File.Exists(Path.Combine(Streaming, "util.xml")));
		Assert.Equal(Levels.MainMenu, Application.loadedLevelName);
		Click("UI/MainMenuPanel/Buttons/PlayButton");
		Wait(1.2f);
		Click("UI/PlayPanel/Buttons/NewGameButton");
		StepUntil(() => Application.loadedLevelName == "Demo", 10f, "Demo level");

		Click("UI/QuitButton");
		Assert.True(Host.HasQuit);
	}
}
