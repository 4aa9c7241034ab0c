/*
 * Checks that a first run with no saves lands on the main menu with no profile selected, the first
 * play button off and the second on.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FreshStartComesUpToTheMainMenuWithNoProfile()
	{
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(-1, ProfilesManager.currentSelectedIndex);
		Assert.Empty(ProfilesManager.instance.saves);
		Assert.True(Find("NoProfilesLabel").activeSelf);
		Assert.False(MainMenuManager.instance.playButtons[0].isEnabled);
		Assert.True(MainMenuManager.instance.playButtons[1].isEnabled);
	}
}
