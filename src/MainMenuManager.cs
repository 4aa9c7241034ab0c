/*
 * Runs the main menu as panels moved by paired alpha and position tweens, and rotates the world to
 * match each menu option. Each click handler records currentPanel and lastPanel, calls SwitchMenu
 * and sets inTransition, so later clicks are ignored until TransitionFinished clears it. Start
 * loads the profiles; when one is already selected, it shows its name, loads its active pony and
 * enables Continue. The quit question reuses inTransition through SwitchMenuButtons, which
 * disables the menu buttons while the question is open.
 */
using UnityEngine;

public class MainMenuManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the most recently woken instance is the one other code reaches.
	/// </summary>
	public static MainMenuManager instance;
	/// <summary>
	/// ShowLoading fills this from the loaded game's last location; being static, it keeps its
	/// value across scene loads.
	/// </summary>
	public static string levelToLoad;
	
	public GameObject quitQuestionWindow;
	public UIButton[] menuButtons;
	public UIButton[] playButtons;
	public GameObject mainMenuPanel;
	public GameObject profilesPanel;
	public GameObject settingsPanel;
	public GameObject creditsPanel;
	public GameObject playPanel;
	public GameObject newGamePanel;
	public TweenPosition creditsContentTween;
	public GameObject profileNamePanel;
	public GameObject titlePanel;
	public GameObject currentPanel;
	public GameObject lastPanel;
	UILabel title;
	/// <summary>
	/// Index into ProfilesManager saves; it stays -1 until Start copies in an already selected
	/// profile.
	/// </summary>
	public int profileIndex = -1;
	public bool isContinueEnabled;
	public bool isProfileNameVisible;
	public GameObject loadingPanel;
	public GameObject fullProfiles;
	/// <summary>
	/// Set by every panel switch and by opening the quit question; in this class only
	/// TransitionFinished or closing the question clears it.
	/// </summary>
	public bool inTransition;
	bool isMenuButtonsEnabled = true;
	
	public enum MenuOption
	{
		CONTINUE, PLAY_GAME, NEW_GAME, PROFILES, SETTINGS, CREDITS, QUIT, BACK
	}
	
	void Awake()
	{
		instance = this;
		title = titlePanel.transform.FindChild("Label").GetComponent<UILabel>();
	}

	void Start ()
	{
		SceneFadeInOut.instance.SetWhite();
		SceneFadeInOut.instance.FadeToClear("null");
		
		if (!PWUtilities.IsMobile())
		{
			Screen.showCursor = true;
		}
		
		ProfilesManager.instance.InitAndLoadProfiles();
		
		// Restores the selected profile's name panel, pony, Continue button and list toggle; the
		// toggle is the child named by the index, e.g. "2" for index 2.
		if (ProfilesManager.currentSelectedIndex != -1)
		{
			profileIndex = ProfilesManager.currentSelectedIndex;
			UILabel nameLabel = profileNamePanel.transform.FindChild("TopRight/NameLabel").GetComponent<UILabel>();
			nameLabel.text = ProfilesManager.instance.GetCurrentProfileName();
			LoadPony();
			// An argument of false slides the name panel in, because the parameter means hide.
			ShowProfileName(false);
			isContinueEnabled = true;
			SwitchContinueButton(true);
			
			Transform profileItem = ProfilesManager.instance.contentTable.transform.FindChild(profileIndex.ToString());
			profileItem.GetComponent<UIToggle>().value = true;
		}
		else
		{
			SwitchContinueButton(false);
		}
	}
	
	void Update ()
	{
		
	}
	
	public void PlayButtonClick()
	{
		if (!inTransition)
		{
			// currentPanel must be set before SwitchMenu, because SwitchMenu toggles
			// currentPanel's tweens together with lastPanel's.
			currentPanel = playPanel;
			lastPanel = mainMenuPanel;
			SwitchMenu(MenuOption.PLAY_GAME, lastPanel);
			inTransition = true;
		}
	}
	
	public void ContinueButtonClick()
	{
		if (!inTransition)
		{
			currentPanel = newGamePanel;
			lastPanel = playPanel;
			// Continue goes to the same newGamePanel as New Game; only the option passed on to the
			// world rotation differs.
			SwitchMenu(MenuOption.CONTINUE, lastPanel);
			inTransition = true;
		}
	}
	
	public void NewGameButtonClick()
	{
		if (!inTransition)
		{
			currentPanel = newGamePanel;
			lastPanel = playPanel;
			SwitchMenu(MenuOption.NEW_GAME, lastPanel);
			inTransition = true;
		}
	}
	
	public void ProfilesButtonClick()
	{
		if (!inTransition)
		{
			ShowProfileName(true);
			ShowTitle("Profiles", false);
			currentPanel = profilesPanel;
			lastPanel = mainMenuPanel;
			SwitchMenu(MenuOption.PROFILES, lastPanel);
			
			// Re-checks the active profile's toggle, so the list opens with that profile selected.
			if (isContinueEnabled)
			{
				Transform profileItem = ProfilesManager.instance.contentTable.transform.FindChild(profileIndex.ToString());
				profileItem.GetComponent<UIToggle>().value = true;
			}
			inTransition = true;
		}
	}
	
	public void SettingsButtonClick()
	{
		if (!inTransition)
		{
			ShowProfileName(true);
			ShowTitle("Settings", false);
			currentPanel = settingsPanel;
			lastPanel = mainMenuPanel;
			SwitchMenu(MenuOption.SETTINGS, lastPanel);
			inTransition = true;
		}
	}
	
	public void CreditsButtonClick()
	{
		if (!inTransition)
		{
			ShowProfileName(true);
			ShowTitle("Credits", false);
			currentPanel = creditsPanel;
			lastPanel = mainMenuPanel;
			SwitchMenu(MenuOption.CREDITS, lastPanel);
			inTransition = true;
		}
	}
	
	public void QuitButtonClick()
	{
		if (!inTransition)
		{
			// The question bounces in on open; NoButtonClick switches to ease-in-out before
			// toggling it away.
			quitQuestionWindow.GetComponent<TweenPosition>().method = UITweener.Method.BounceIn;
			quitQuestionWindow.GetComponent<TweenPosition>().Toggle();
			SwitchMenuButtons();
		}
	}
	
	void NoButtonClick()
	{
		quitQuestionWindow.GetComponent<TweenPosition>().method = UITweener.Method.EaseInOut;
		quitQuestionWindow.GetComponent<TweenPosition>().Toggle();
		SwitchMenuButtons();
	}
	
	void YesButtonClick()
	{
		// The open question holds inTransition, so Yes goes by the menu buttons being off.
		if (!isMenuButtonsEnabled)
		{
			QuitGame();
			inTransition = true;
		}
	}
	
	public void BackButtonClick(GameObject sender)
	{
		if (!inTransition)
		{
			// The panel being left is the button's grandparent, so every Back button must sit two
			// levels under its panel. lastPanel is not changed here, so Back returns to whatever
			// the last forward click recorded.
			currentPanel = sender.transform.parent.parent.gameObject;
			// The name panel slides back only when returning to the main menu with a profile
			// loaded.
			if (lastPanel == mainMenuPanel && isContinueEnabled)
			{
				ShowProfileName(false);
			}
			ShowTitle(null, true);
			SwitchMenu(MenuOption.BACK, lastPanel);
			
			// Leaving the profiles panel clears the list selection.
			if (currentPanel == profilesPanel)
			{
				ProfilesManager.instance.ClearSelection();
			}
			inTransition = true;
		}
	}
	
	void SwitchMenuButtons()
	{
		// Each call inverts both flags together: opening the question blocks menu clicks, and
		// closing it unblocks them.
		if (isMenuButtonsEnabled)
		{
			inTransition = true;
		}
		else
		{
			inTransition = false;
		}
	
		isMenuButtonsEnabled = !isMenuButtonsEnabled;
		// Each button and its "Icon" child's DisabledIcon are switched together, so the icon's
		// sprite follows the button state.
		for (int i = 0; i < menuButtons.Length; i++)
		{
			menuButtons[i].isEnabled = isMenuButtonsEnabled;
			menuButtons[i].transform.FindChild("Icon").GetComponent<DisabledIcon>().IsEnabled = isMenuButtonsEnabled;
		}
	}
	
	public void SwitchContinueButton(bool state)
	{
		// Slot 0 is the button this method toggles and slot 1 is SwitchNewGameButton's, so the
		// array order matters.
		playButtons[0].isEnabled = state;
		playButtons[0].transform.FindChild("Icon").GetComponent<DisabledIcon>().IsEnabled = state;
	}
	
	public void SwitchNewGameButton(bool state)
	{
		playButtons[1].isEnabled = state;
		playButtons[1].transform.FindChild("Icon").GetComponent<DisabledIcon>().IsEnabled = state;
		// fullProfiles is shown exactly when New Game is disabled.
		fullProfiles.SetActive(!state);
	}
	
	void QuitGame()
	{
		Application.Quit();
	}
	
	void SwitchMenu(MenuOption option, GameObject lastPanel)
	{
		// Toggle reverses each tween's direction, so lastPanel must be showing and currentPanel
		// hidden for the pair to swap.
		WorldRotator.instance.RotateTo(option);
		lastPanel.GetComponent<TweenAlpha>().Toggle();
		currentPanel.GetComponent<TweenAlpha>().Toggle();
		lastPanel.GetComponent<TweenPosition>().Toggle();
		currentPanel.GetComponent<TweenPosition>().Toggle();
	}

	/// <summary>
	/// false plays the position tween forward with a bounce and marks the name visible; true plays
	/// it back with ease-in-out.
	/// </summary>
	public void ShowProfileName(bool hide)
	{
		if (!hide)
		{
			profileNamePanel.GetComponent<TweenPosition>().method = UITweener.Method.BounceIn;
			profileNamePanel.GetComponent<TweenPosition>().PlayForward();
			isProfileNameVisible = true;
		}
		else
		{
			profileNamePanel.GetComponent<TweenPosition>().method = UITweener.Method.EaseInOut;
			profileNamePanel.GetComponent<TweenPosition>().PlayReverse();
			isProfileNameVisible = false;
		}
	}

	void ShowTitle(string key, bool hide)
	{
		if (!hide)
		{
			// The key is read only when showing, so BackButtonClick can pass null.
			title.text = Localization.Get(key);
			titlePanel.GetComponent<TweenPosition>().method = UITweener.Method.BounceIn;
			titlePanel.GetComponent<TweenPosition>().PlayForward();
		}
		else
		{
			titlePanel.GetComponent<TweenPosition>().method = UITweener.Method.EaseInOut;
			titlePanel.GetComponent<TweenPosition>().PlayReverse();
		}
	}

	public void ShowLoading()
	{
		loadingPanel.SetActive(true);
		// The save at profileIndex supplies the game id before LoadGame, and levelToLoad is read
		// from the freshly loaded data, so this order is required.
		DataManager.gameIdToLoad = ProfilesManager.instance.saves[profileIndex].gameId;
		DataManager.instance.LoadGame();
		levelToLoad = DataManager.instance.gc.info.lastLocation;
		SceneFadeInOut.instance.FadeToClear("LoadLastLocation");
	}
	
	public void LoadPony()
	{
		Pony[] ponies = new Pony[1];
		// Only the pony at the save's info.activePony is loaded, wrapped in a one-element array.
		Pony pony = ProfilesManager.instance.saves[profileIndex].ponies[ProfilesManager.instance.saves[profileIndex].info.activePony];
		ponies[0] = pony;
		
		StartCoroutine(CharactersManagerMainMenu.instance.LoadCharacters(ponies));
	}

	public void TransitionFinished()
	{
		inTransition = false;
	}

	public void ToogleCredits()
	{
		// Enabling starts the credits movement; disabling stops it and resets it to the start, so
		// the next opening begins from the top.
		if (!creditsContentTween.enabled)
		{
			creditsContentTween.enabled = true;
		}
		else
		{
			creditsContentTween.enabled = false;
			creditsContentTween.ResetToBeginning();
		}
	}

	public void RefreshTitle()
	{
		// Only the Settings key is re-read, whichever title is currently shown.
		title.text = Localization.Get("Settings");
	}
}
