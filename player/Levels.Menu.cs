using UnityEngine;

/// <summary>The boot level, the main menu and the trial's Demo level.</summary>
public static partial class Levels
{
	/// <summary>Level 0: the objects that live across levels.</summary>
	static void BuildBoot()
	{
		GameObject music = Obj("MusicController");
		music.tag = "MusicController";
		music.AddComponent<MusicController>();
		Add<CustomFontManager>("CustomFontManager");
		// A trial build: 30 minutes of play, counted outside levels 0 and 1.
		DemoManager demo = Add<DemoManager>("DemoManager");
		demo.isDemo = true;
		demo.demoInMinutes = 30;
	}

	/// <summary>The trial's end: its one action quits the game.</summary>
	static void BuildDemo()
	{
		DemoSceneManager demo = Add<DemoSceneManager>("DemoSceneManager");
		Button("UI/QuitButton", demo, "QuitGame");
	}

	static void BuildMainMenu()
	{
		MainCamera();
		Add<SceneFadeInOut>("SceneFadeInOut");
		Add<MusicManager>("MusicManager");
		Add<DataManager>("DataManager");
		WorldRotator rotator = Add<WorldRotator>("WorldRotator");
		rotator.worldObject = Obj("World");
		// The selected profile's pony stands on the globe, its particles playing while it is made.
		CharactersManagerMainMenu characters = Add<CharactersManagerMainMenu>("CharactersManagerMainMenu");
		characters.world = rotator.worldObject.transform;
		characters.poniesPositions = new[] { Obj("World/PonyPosition").transform };
		Add<ParticleEmitter>("World/PonyPosition/Particles");
		rotator.sky = Obj("Sky");
		rotator.sky.AddComponent<Spin>();

		MainMenuManager menu = Add<MainMenuManager>("UI/MainMenuManager");
		menu.mainMenuPanel = Panel("UI/MainMenuPanel", menu);
		menu.playPanel = Panel("UI/PlayPanel", menu);
		menu.newGamePanel = Panel("UI/NewGamePanel", menu);
		menu.profilesPanel = Panel("UI/ProfilesPanel", menu);
		menu.settingsPanel = Panel("UI/SettingsPanel", menu);
		menu.creditsPanel = Panel("UI/CreditsPanel", menu);
		menu.titlePanel = Obj("UI/TitlePanel");
		Add<UILabel>("UI/TitlePanel/Label");
		Tween<TweenPosition>("UI/TitlePanel", null, null);
		menu.profileNamePanel = Obj("UI/ProfileNamePanel");
		Add<UILabel>("UI/ProfileNamePanel/TopRight/NameLabel");
		Tween<TweenPosition>("UI/ProfileNamePanel", null, null);
		menu.creditsContentTween = Tween<TweenPosition>("UI/CreditsPanel/Content", null, null);
		menu.loadingPanel = Obj("UI/LoadingPanel");
		menu.loadingPanel.SetActive(false);
		menu.quitQuestionWindow = Obj("UI/QuitQuestion");
		Tween<TweenPosition>("UI/QuitQuestion", null, null);
		Message("UI/QuitQuestion/YesButton", menu.gameObject, "YesButtonClick");
		Message("UI/QuitQuestion/NoButton", menu.gameObject, "NoButtonClick");

		menu.menuButtons = new[] {
			IconButton("UI/MainMenuPanel/Buttons/PlayButton", menu, "PlayButtonClick"),
			IconButton("UI/MainMenuPanel/Buttons/ProfilesButton", menu, "ProfilesButtonClick"),
			IconButton("UI/MainMenuPanel/Buttons/SettingsButton", menu, "SettingsButtonClick"),
			IconButton("UI/MainMenuPanel/Buttons/CreditsButton", menu, "CreditsButtonClick"),
			IconButton("UI/MainMenuPanel/Buttons/QuitButton", menu, "QuitButtonClick") };
		EventDelegate.Add(menu.menuButtons[3].onClick, new EventDelegate(menu, "ToogleCredits"));
		menu.playButtons = new[] {
			IconButton("UI/PlayPanel/Buttons/ContinueButton", menu, "ContinueButtonClick"),
			IconButton("UI/PlayPanel/Buttons/NewGameButton", menu, "NewGameButtonClick") };
		// Each Back button sits two levels below the panel it closes.
		foreach (string panel in new[] { "PlayPanel", "NewGamePanel", "ProfilesPanel", "SettingsPanel", "CreditsPanel" })
		{
			Message("UI/" + panel + "/Buttons/BackButton", menu.gameObject, "BackButtonClick");
		}
		rotator.backButton = Obj("UI/NewGamePanel/Buttons/BackButton");
		EventDelegate.Add(Add<UIButton>("UI/CreditsPanel/Buttons/BackButton").onClick, new EventDelegate(menu, "ToogleCredits"));

		ProfilesManager profiles = Add<ProfilesManager>("UI/ProfilesManager");
		profiles.contentTable = Obj("UI/ProfilesPanel/Scroll/Table");
		profiles.contentTable.AddComponent<UIGrid>();
		profiles.noProfilesLabel = Obj("UI/ProfilesPanel/NoProfilesLabel");
		profiles.selectButton = IconButton("UI/ProfilesPanel/Buttons/SelectButton", null, null);
		Message("UI/ProfilesPanel/Buttons/SelectButton", profiles.gameObject, "SelectButtonClick");
		// The profile item prefab (kept out of the scene under an inactive holder): its toggle, the
		// labels the list fills, and the delete button with its Yes/No question, whose messages
		// ProfilesManager aims at itself for each item.
		profiles.profileItem = Obj("Prefabs/ProfileItem");
		Obj("Prefabs").SetActive(false);
		profiles.profileItem.AddComponent<UIToggle>();
		Add<UILabel>("Prefabs/ProfileItem/Name");
		Add<UISlider>("Prefabs/ProfileItem/ScenarioProgress");
		Add<UISprite>("Prefabs/ProfileItem/ScenarioIcon");
		Tween<TweenScale>("Prefabs/ProfileItem/DeleteRoot/DeleteButton", null, null);
		Add<UIButtonMessage>("Prefabs/ProfileItem/DeleteRoot/DeleteButton");
		foreach (string answer in new[] { "YesButton", "NoButton" })
		{
			Tween<TweenPosition>("Prefabs/ProfileItem/DeleteRoot/YesNo/" + answer, null, null);
			Add<UIButtonMessage>("Prefabs/ProfileItem/DeleteRoot/YesNo/" + answer);
		}
		Obj("Prefabs/ProfileItem/DeleteRoot/YesNo").SetActive(false);

		SettingsManager settings = Add<SettingsManager>("UI/SettingsManager");
		settings.musicSlider = Slider("UI/SettingsPanel/MusicSlider", settings, "OnMusicVolumeChange");
		settings.soundSlider = Slider("UI/SettingsPanel/SoundSlider", settings, "OnSoundVolumeChange");
		settings.musicLabel = Add<UILabel>("UI/SettingsPanel/MusicSlider/Label");
		settings.soundLabel = Add<UILabel>("UI/SettingsPanel/SoundSlider/Label");
		settings.langRoot = Obj("UI/SettingsPanel/Languages");
		foreach (string language in Localization.knownLanguages)
		{
			Toggle("UI/SettingsPanel/Languages/" + language, settings, "OnLanguageChange", 1);
		}
		int languages = Localization.knownLanguages.Length;
		settings.langsBackgroundTextures = new UITexture[System.Math.Max(0, languages - 1)];
		settings.langsCheckmarkTextures = new UITexture[settings.langsBackgroundTextures.Length];
		settings.defaultFlags = new Texture2D[settings.langsBackgroundTextures.Length];
		for (int i = 0; i < settings.langsBackgroundTextures.Length; i++)
		{
			settings.langsBackgroundTextures[i] = Add<UITexture>("UI/SettingsPanel/Flags/" + i + "/Background");
			settings.langsCheckmarkTextures[i] = Add<UITexture>("UI/SettingsPanel/Flags/" + i + "/Checkmark");
			settings.defaultFlags[i] = new Texture2D(2, 2);
		}
		settings.guiColorRoot = Obj("UI/SettingsPanel/GuiColors");
		for (int i = 0; i < GuiColors; i++)
		{
			Toggle("UI/SettingsPanel/GuiColors/" + i, settings, "OnGuiColorChange", 2);
		}
		EventDelegate.Add(Add<UIButton>("UI/SettingsPanel/Buttons/BackButton").onClick, new EventDelegate(settings, "SaveSettings"));
		menu.fullProfiles = Obj("UI/PlayPanel/FullProfiles");
	}

	/// <summary>The GUI colours the settings and the HUD offer.</summary>
	public const int GuiColors = 4;

	/// <summary>A menu panel with its paired alpha and position tweens, both ending the transition.</summary>
	static GameObject Panel(string path, MainMenuManager menu)
	{
		Tween<TweenAlpha>(path, menu, "TransitionFinished");
		Tween<TweenPosition>(path, menu, "TransitionFinished");
		return Obj(path);
	}

	/// <summary>A button with its Icon child (DisabledIcon) as the menu's buttons have.</summary>
	static UIButton IconButton(string path, MonoBehaviour target, string method)
	{
		UIButton button = target != null ? Button(path, target, method) : Add<UIButton>(path);
		Add<UISprite>(path + "/Icon").spriteName = "icon";
		Add<DisabledIcon>(path + "/Icon");
		return button;
	}

	/// <summary>A UIButtonMessage sending functionName, with the clicked object, to target.</summary>
	static UIButtonMessage Message(string path, GameObject target, string functionName)
	{
		UIButtonMessage message = Add<UIButtonMessage>(path);
		message.target = target;
		message.functionName = functionName;
		return message;
	}
}
