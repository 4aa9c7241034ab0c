/*
 * Drives the main menu by clicks. One test opens each of four panels, backs out of it, and answers
 * the quit question first with No and then with Yes. The other sets the volumes, a colour and a
 * language, restarts, and reads them back. Each panel change is followed by a two-second wait
 * before the next click.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	const string Buttons = "UI/MainMenuPanel/Buttons/";

	[Fact]
	public void PanelsOpenAndCloseAndQuitAsksFirst()
	{
		foreach (string panel in new[] { "Play", "Profiles", "Settings", "Credits" })
		{
			Click(Buttons + panel + "Button");
			Wait(2);
			// Play is left out of the title check; the other three panels show their button's name
			// as the title.
			if (panel != "Play")
			{
				Assert.Equal(panel, Label("UI/TitlePanel/Label"));
			}
			Click("UI/" + panel + "Panel/Buttons/BackButton");
			Wait(2);
			// Each open-and-back round trip must leave no transition running before the next panel
			// is tried.
			Assert.False(MainMenuManager.instance.inTransition);
		}

		Click(Buttons + "QuitButton");
		Wait(2);
		// No only closes the question; the Settings panel opening afterwards shows the menu still
		// responds.
		Click("UI/QuitQuestion/NoButton");
		Wait(2);
		Click(Buttons + "SettingsButton");
		Wait(2);
		Assert.Equal(MainMenuManager.instance.settingsPanel, MainMenuManager.instance.currentPanel);
		Click("UI/SettingsPanel/Buttons/BackButton");
		Wait(2);

		Click(Buttons + "QuitButton");
		Wait(2);
		Assert.False(Host.HasQuit);
		Click("UI/QuitQuestion/YesButton");
		// There is no wait here: Yes quits at once.
		Assert.True(Host.HasQuit);
		AssertNoErrors();
	}

	[Fact]
	public void SettingsAreKeptAcrossARestart()
	{
		Click(Buttons + "SettingsButton");
		Wait(2);
		// The sliders are set directly, and their labels show whole percentages, so 0.4 reads 40%.
		Find("UI/SettingsPanel/MusicSlider").GetComponent<UISlider>().value = 0.4f;
		Find("UI/SettingsPanel/SoundSlider").GetComponent<UISlider>().value = 0.75f;
		Assert.Equal("40%", Label("UI/SettingsPanel/MusicSlider/Label"));
		Assert.Equal("75%", Label("UI/SettingsPanel/SoundSlider/Label"));
		Click("UI/SettingsPanel/GuiColors/2");
		// The shipped language table's second language.
		Click("UI/SettingsPanel/Languages/Polski");
		Click("UI/SettingsPanel/Buttons/BackButton");
		Wait(2);

		Restart();
		Assert.Equal("40%", Label("UI/SettingsPanel/MusicSlider/Label"));
		Assert.Equal("75%", Label("UI/SettingsPanel/SoundSlider/Label"));
		// The window gains focus (it had not lost it): the sounds keep their volume.
		Find("MusicController").SendMessage("OnApplicationFocus", true, SendMessageOptions.RequireReceiver);
		// The sound slider's 0.75 becomes the listener volume, compared to three decimal places.
		Assert.Equal(0.75f, AudioListener.volume, 3);
		Assert.True(Find("UI/SettingsPanel/GuiColors/2").GetComponent<UIToggle>().value);
		Assert.Equal("Polski", Localization.language);
		AssertNoErrors();
	}
}
