/*
 * Runs the pause menu, volume and GUI color settings, the help panel, UI input masks and the
 * camera blur. Start loads the settings from the PlayerPrefs replacement as integer percentages
 * and pushes them into the sliders and toggles. Pause flips the paused state, locks or restores
 * hotkeys and game speed, and starts the menu tween. TweenPauseMenuFinished closes the cycle when
 * the tween ends. Settings are written back when the menu closes, or before the game saves and
 * returns to the main menu.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class PauseManager : MonoBehaviour 
{
	#region STATIC FIELDS
	public static PauseManager instance;
	#endregion
	public bool pause;
	public GameObject pauseMenuPanel;
	public UISlider musicSlider;
	public UISlider soundSlider;
	public UILabel musicLabel;
	public UILabel soundLabel;
	public GameObject guiColorRoot;
	public TweenPosition helpTween;
	public UILabel[] shortcuts;
	private bool showingPauseMenu;
	private TweenPosition pauseMenuTween;
	private Blur blur;
	private UICamera uiCamera;
	/// <summary>
	/// The masks are built in Start from layer names and swapped onto the UI camera by
	/// SetPauseLayerMask and SetNormalLayerMask.
	/// </summary>
	private LayerMask lmGUI2D;
	private LayerMask lmGUI2DPause;
	
	#region INITIALIZERS
	void Awake ( ) {
		instance = this;
		pauseMenuTween = pauseMenuPanel.GetComponent<TweenPosition> ( );
		blur = Camera.main.gameObject.GetComponent<Blur> ( );
		uiCamera = GameObject.FindGameObjectWithTag("GUICamera").GetComponent<UICamera>();
	}
	
	void Start ( ) {
		// Each mask has a single bit set, at the index of the named layer.
		lmGUI2D = (LayerMask)( 1 << LayerMask.NameToLayer ( "GUI2D" ) );
		lmGUI2DPause = (LayerMask)( 1 << LayerMask.NameToLayer ( "GUI2DPause" ) );
		// Volumes are stored as 0–100 and turned into 0–1 floats, so a saved 75 becomes 0.75.
		SettingsManager.musicVolume = PlayerPrefs.GetInt("MusicVolume") / 100.0f;
		AudioListener.volume = PlayerPrefs.GetInt("SoundVolume") / 100.0f;
		SettingsManager.guiColor = PlayerPrefs.GetInt("GuiColor");
		musicSlider.value = SettingsManager.musicVolume;
		soundSlider.value = AudioListener.volume;
		// GUI color toggles are children named by their color number, so a saved 2 checks the
		// child named "2".
		guiColorRoot.transform.FindChild(SettingsManager.guiColor.ToString()).GetComponent<UIToggle>().value = true;
		InitShortcuts();
	}
	
	private void InitShortcuts() {
		shortcuts[0].text = "Escape - [i]" + Localization.Get("SHORTCUT_MENU") + "[/i]";
		shortcuts[1].text = "A - [i]" + Localization.Get("SHORTCUT_ACHIEVEMENTS") + "[/i]";
		shortcuts[2].text = "S - [i]" + Localization.Get("SHORTCUT_STATISTICS") + "[/i]";
		shortcuts[3].text = "P - [i]" + Localization.Get("SHORTCUT_SCENARIO_PROGRESS") + "[/i]";
		shortcuts[4].text = "C - [i]" + Localization.Get("SHORTCUT_BUILD_MODE") + "[/i]";
		shortcuts[5].text = "M - [i]" + Localization.Get("SHORTCUT_MAP") + "[/i]";
		shortcuts[6].text = "B - [i]" + Localization.Get("SHORTCUT_BACKPACK") + "[/i]";
		shortcuts[7].text = "N - [i]" + Localization.Get("SHORTCUT_NEWSPAPER") + "[/i]";
		shortcuts[8].text = "Q - [i]" + Localization.Get("SHORTCUT_QUICK_TRAVEL") + "[/i]";
	}
	
	void Update ( ) {
		
	}
	#endregion

	public void Pause ( ) {
		// This flag stays true from here until TweenPauseMenuFinished flips it back, so presses
		// during the animation do nothing.
		if(!showingPauseMenu) {
			pause = !pause;
			if(pause) {
				HotKeyManager.instance.SwitchKeyState("menu", true);
				TimeManager.instance.SpeedButtonsActive(false);
				if(TimeManager.instance.GetCurrentToggle() != 0) {
					TimeManager.instance.Pause ( );
				}
			}
			else {
				if(TimeManager.instance.GetCurrentToggle() != 0) {
					TimeManager.instance.UnPause ( );
				}
				TimeManager.instance.SpeedButtonsActive(true);
				// Settings are saved each time the menu closes, after game time and speed buttons
				// are restored.
				SaveSettings ( );
				HotKeyManager.instance.EnableAllKeys();
			}
			pauseMenuTween.Toggle ( );
			showingPauseMenu = true;
		}
	}
	
	public void TweenPauseMenuFinished() {
		showingPauseMenu = !showingPauseMenu;
		if(pause) {
			InterfaceManager.instance.inTransition = false;
		}
		else {
			InterfaceManager.instance.FinishedHidingWindow();
		}
	}

	public void LoadMainMenu ( ) {
		// Time scale is reset to normal before saving and fading out to the main menu.
		Time.timeScale = 1.0f;
		SaveGame ( );
		SceneFadeInOut.instance.SetClear ( );
		SceneFadeInOut.instance.FadeToBlack ( "LoadMainMenu" );
	}

	public void OnSoundVolumeChange ( ) {
		AudioListener.volume = UIProgressBar.current.value;
		// The label truncates the value: 0.456 shows as 45%.
		soundLabel.text = ( ( int )( AudioListener.volume * 100.0f ) ) + "%";
	}

	public void OnMusicVolumeChange ( ) {
		SettingsManager.musicVolume = UIProgressBar.current.value;
		musicLabel.text = ( ( int )( SettingsManager.musicVolume * 100.0f ) ) + "%";
	}

	public void OnGuiColorChange ( ) {
		if ( UIToggle.current.value ) {
			// Only the toggle that turns on acts. Its object name must parse as an integer color
			// number.
			SettingsManager.guiColor = int.Parse ( UIToggle.current.name );
			InterfaceManager.instance.UpdateGuiColor ( );
		}
    }

	public void SaveSettings ( ) {
		// This is the inverse of the conversion in Start, and it truncates: 0.756 is stored as 75.
		PlayerPrefs.SetInt ( "MusicVolume", ( int)( SettingsManager.musicVolume * 100.0f ) );
		PlayerPrefs.SetInt ( "SoundVolume", ( int)( AudioListener.volume * 100.0f ) );
		PlayerPrefs.SetInt ( "GuiColor", SettingsManager.guiColor );
		PlayerPrefs.Flush ( );
	}

	public void SaveGame ( ) {
		SaveSettings ( );
		DataManager.instance.SaveGame ( );
	}

	public void ToggleHelp ( ) {
		helpTween.Toggle ( );
	}

	public void ResetHelp ( ) {
		// The tween is reset only if the help panel has moved from its start.
		if ( helpTween.tweenFactor > 0.0f ) {
			helpTween.ResetToBeginning ( );
		}
	}

	public void SetPauseLayerMask ( ) {
		// While paused, only the GUI2DPause layer receives UI events. The normal mask receives
		// events on both layers.
		uiCamera.eventReceiverMask = lmGUI2DPause;
	}

	public void SetNormalLayerMask ( ) {
		uiCamera.eventReceiverMask = lmGUI2D | lmGUI2DPause;
	}

	public void SwitchBlur ( bool state ) {
		blur.enabled = state;
	}
}
