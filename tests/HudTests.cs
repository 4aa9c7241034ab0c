/*
 * Plays three HUD windows from a new game on the farm: the newspaper, the statistics' friend card,
 * and the pause menu with its way back to the main menu. Each test edits game data directly where
 * a longer game would have set it, opens a window by key or click, steps frames with StepUntil
 * until the manager's flag shows it open or closed, checks labels and ends with AssertNoErrors.
 * The last test also reads the save written on leaving and continues from it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
	[Fact]
	public void NewspaperPagesAndNameDays()
	{
		NewGame();
		// As a save three days on holds them, the women's names offset.
		DataManager.instance.gc.info.currentJobIndex = 9;
		DataManager.instance.gc.info.currentWomanNameDayIndex = 5;
		Host.PressKey(KeyCode.N);
		StepUntil(() => NewspaperManager.instance.newspaper, 5f, "newspaper");
		// The men's name day stays at index 0 while the women's follows the index set above, so
		// today is 0 and 5 and tomorrow 1 and 6.
		Assert.Equal("NP_NEWS_1", Label("UI/Newspaper/Panel/Pages/0/News1"));
		Assert.Equal("NAME_MAN_0, NAME_WOMAN_5", Label("UI/Newspaper/Panel/Pages/0/NameDays/Today"));
		Assert.Equal("NAME_MAN_1, NAME_WOMAN_6", Label("UI/Newspaper/Panel/Pages/0/NameDays/Tomorrow"));
		// The job ads wrap within the twelve jobs.
		Assert.Equal("CITY_BUILDING_THEATER", Label("UI/Newspaper/Panel/Pages/1/Location2"));
		Assert.Equal("CITY_BUILDING_SHOP", Label("UI/Newspaper/Panel/Pages/1/Location3"));
		Assert.True(Find("UI/Newspaper/Panel/Pages/0").activeSelf);
		Assert.False(Find("UI/Newspaper/Panel/PrevButton").GetComponent<UIButton>().isEnabled);

		// Two clicks go from page 0 to page 2, the last page, where Next is disabled.
		Click("UI/Newspaper/Panel/NextButton");
		Click("UI/Newspaper/Panel/NextButton");
		Assert.True(Find("UI/Newspaper/Panel/Pages/2").activeSelf);
		Assert.False(Find("UI/Newspaper/Panel/Pages/0").activeSelf);
		Assert.False(Find("UI/Newspaper/Panel/NextButton").GetComponent<UIButton>().isEnabled);

		// Closed, another key opens its window: the achievements, with the memory game's gold medal.
		Host.PressKey(KeyCode.N);
		// Waits for the closing transition as well as the flag before the next key is pressed.
		StepUntil(() => !NewspaperManager.instance.newspaper && !InterfaceManager.instance.inTransition, 5f, "newspaper closed");
		// Set while no window is open, so the cabinet reads it when it opens; medal 3 shows as the
		// sprite MemoBowl1.
		DataManager.instance.gc.ponies[0].medalMemory = 3;
		Host.PressKey(KeyCode.A);
		StepUntil(() => AchievementsManager.instance.achievements, 5f, "achievements");
		Assert.Equal("MemoBowl1", AchievementsManager.instance.memory.spriteName);
		AssertNoErrors();
	}

	[Fact]
	public void StatisticsShowAFriend()
	{
		NewGame();
		Pony pony = DataManager.instance.gc.ponies[0];
		// A friend made in the city, as a save after a few talks holds it.
		PonyAI friend = DataManager.instance.gc.poniesAI.poniesAICity[0];
		friend.friendshipLevel = 650;
		friend.friendshipStatus = "FRIEND";
		pony.friendsArray.Add(friend);
		pony.friends = 1;

		Click("UI/Hud/Buttons/Statistics");
		StepUntil(() => StatisticsManager.instance.statistics, 5f, "statistics");
		Assert.Equal("Bella", Label("UI/Statistics/Panel/NameLabel"));
		Click("UI/Statistics/Panel/Tabs/2Friends");
		Assert.True(Find("UI/Statistics/Panel/Content/2").activeSelf);
		Assert.Equal("1", Label("UI/Statistics/Panel/Content/2/FriendsLabel"));
		Assert.Equal(friend.name, Label("UI/Statistics/Panel/Content/2/FriendList/Grid/0/Name"));

		Click("UI/Statistics/Panel/Content/2/FriendList/Grid/0");
		Wait(1);
		Assert.Equal(Vector3.one, Find("UI/Statistics/FriendPanel").transform.localScale);
		Assert.Equal(friend.name, Label("UI/Statistics/FriendPanel/NameLabel"));
		Assert.Equal("FRIEND", Label("UI/Statistics/FriendPanel/StatusLabel"));
		// The friendship level of 650 set above reads as 0.65 here, checked to three decimals.
		Assert.Equal(0.65f, Find("UI/Statistics/FriendPanel/FriendshipSlider").GetComponent<UISlider>().value, 3);
		// With one friend in the list there is no next card.
		Assert.False(Find("UI/Statistics/FriendPanel/NextButton").GetComponent<UIButton>().isEnabled);

		Host.PressKey(KeyCode.S);
		StepUntil(() => !StatisticsManager.instance.statistics, 5f, "statistics closed");
		// Closing the statistics also hides the friend card, by scaling it to zero.
		Assert.Equal(Vector3.zero, Find("UI/Statistics/FriendPanel").transform.localScale);
		AssertNoErrors();
	}

	[Fact]
	public void PauseToTheMainMenuSavesAndTheProfileContinues()
	{
		NewGame();
		Wait(2);
		Host.PressKey(KeyCode.Escape);
		StepUntil(() => PauseManager.instance.pause && !InterfaceManager.instance.inTransition, 5f, "pause menu");
		// The save must hold this exact time, so the clock must not move while paused.
		System.DateTime paused = TimeManager.instance.time;
		Find("UI/PauseMenu/MusicSlider").GetComponent<UISlider>().value = 0.5f;
		Assert.Equal("50%", Label("UI/PauseMenu/MusicSlider/Label"));
		Click("UI/PauseMenu/GuiColors/2");
		Assert.Equal(InterfaceManager.instance.guiColors[2], Find("UI/Hud/Buttons/Statistics").GetComponent<UISprite>().color);
		Assert.Equal(InterfaceManager.instance.guiColors[2], Find("UI/Hud/Background").GetComponent<UISprite>().color);

		Click("UI/PauseMenu/Buttons/MainMenuButton");
		StepUntil(() => Application.loadedLevelName == Levels.MainMenu, 10f, "main menu");
		GameContainer saved = Saved();
		Assert.Equal(paused, saved.info.dateTimeInfo);
		Assert.Equal(PWGlobal.Location["FARM"], saved.info.lastLocation);
		// The slider's 0.5 is kept as the whole number 50.
		Assert.Equal(50, PreviewLabs.PlayerPrefs.GetInt("MusicVolume"));

		Wait(2);
		Click("UI/MainMenuPanel/Buttons/PlayButton");
		Wait(2);
		Click("UI/PlayPanel/Buttons/ContinueButton");
		Arrive("FARM");
		Assert.Equal("Bella", Label("UI/Hud/NameLabel"));
		// Continuing after the pause leaves the game running at normal speed.
		Assert.Equal(1f, Time.timeScale);
		AssertNoErrors();
	}
}
