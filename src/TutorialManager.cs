/*
 * Shows tutorial windows in one shared tweened window and remembers which ones the player has
 * dismissed. Three kinds share it: a location window per location index, info windows 1 to 15, and
 * building windows 20 to 39. Each kind is backed by its own flag array in DataManager's game info,
 * where 0 means show and 1 means don't show again. Showing a window blocks hotkeys, speed and
 * category buttons through SetTutorial. HideLocationWindow stores the don't-show-again choice and
 * starts hiding; OnHidingWindowFinished then unblocks input and runs the follow-up for windowType,
 * such as opening a window, entering a building or showing another tutorial.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
	public static TutorialManager instance;
	/// <summary>
	/// Index into both the tutorialLocationWindow flags and PWGlobal.LocationType for this scene's
	/// location window.
	/// </summary>
	public int locationIndex;
	public UITweener locationInfoWindow;
	public UILabel locationInfoWindowTitle;
	public UILabel locationInfoWindowDesc;
	public UIToggle locationInfoWindowDontShowAgain;
	/// <summary>
	/// 0 for the location window, 1 to 15 for info windows and 20 to 39 for building windows;
	/// OnHidingWindowFinished reads it after hiding to pick the follow-up.
	/// </summary>
	public int windowType;
	public bool tutorial;
	public BoxCollider[] categoryButtons;
	/// <summary>
	/// These tell HideLocationWindow which flag array to write; with both false it writes
	/// tutorialInfoWindow at windowType.
	/// </summary>
	bool locationWindow;
	bool buildingWindow;
	/// <summary>
	/// Stored through SetBuildingTeleportController and used when window 13 or a building window
	/// closes to enter the building, then cleared so entering happens once.
	/// </summary>
	BuildingTeleportController buildingTeleportController;
	ECTeleportController ecTeleportController;
	
	void Awake()
	{
		instance = this;
	}

	void Start ()
	{

	}
	
	void Update ()
	{

	}
	
	public void ShowLocationInfoWindow()
	{
		// Shown only while this location's flag is 0.
		if (DataManager.instance.gc.info.tutorialLocationWindow[locationIndex] == 0)
		{
			GameSoundsManager.instance.PlaySound("showWindow", 0);
			
			locationWindow = true;
			windowType = 0;
			
			SetTutorial(true);

			locationInfoWindowDontShowAgain.value = false;
			
			// The title key is the location type itself, and the description key is the same with
			// "_DESC" appended.
			locationInfoWindowTitle.text = Localization.Get(PWGlobal.LocationType[locationIndex]);
			locationInfoWindowDesc.text = Localization.Get(PWGlobal.LocationType[locationIndex] + "_DESC");
			locationInfoWindow.Toggle();
		}
		else
		{
			// With the location window already dismissed, the farm goes straight on to info window
			// 1 when its flag allows; windowType is 0 here only if no other window has been shown
			// since.
			if (Application.loadedLevelName == PWGlobal.Location["FARM"] && windowType == 0 && CanShowInfoWindow(1))
			ShowInfoWindow(1);
		}
	}
	
	public void HideLocationWindow()
	{
		if (locationWindow)
		{
			// The three branches match the three flag arrays; building types are shifted down by
			// 20, so type 23 writes index 3.
			if (locationInfoWindowDontShowAgain.value)
			{
				DataManager.instance.gc.info.tutorialLocationWindow[locationIndex] = 1;
			}
		}
		else if (buildingWindow)
		{
			if (locationInfoWindowDontShowAgain.value)
			{
				DataManager.instance.gc.info.tutorialBuildingWindow[windowType - 20] = 1;
			}
		}
		else
		{
			if (locationInfoWindowDontShowAgain.value)
			{
				DataManager.instance.gc.info.tutorialInfoWindow[windowType] = 1;
			}
		}
		
		GameSoundsManager.instance.PlaySound("showWindow", 0);
		// The toggle only starts the hide tween; the follow-up waits for OnHidingWindowFinished.
		locationInfoWindow.Toggle();
	}
	
	public void OnHidingWindowFinished()
	{
		// UITweener.current is the tween that fired this callback; tweenFactor 0 marks the fully
		// hidden end, so the end of showing does nothing.
		if (UITweener.current && UITweener.current.tweenFactor == 0)
		{
			SetTutorial(false);
			
			// A farm location window is followed by info window 1 when its flag still allows it.
			if (Application.loadedLevelName == PWGlobal.Location["FARM"] && windowType == 0 && CanShowInfoWindow(1))
			ShowInfoWindow(1);
			
			// Types 5 to 11 each open their matching interface window once the tutorial has
			// closed.
			if (windowType == 5)
			{
				InterfaceManager.instance.ToggleWindow(PWGlobal.WindowType.BACKPACK);
			}
			else if (windowType == 6)
			{
				InterfaceManager.instance.ToggleWindow(PWGlobal.WindowType.NEWSPAPER);
			}
			else if (windowType == 7)
			{
				InterfaceManager.instance.ToggleWindow(PWGlobal.WindowType.QUICK_TRAVEL);
			}
			else if (windowType == 8)
			{
				InterfaceManager.instance.ToggleWindow(PWGlobal.WindowType.ACHIEVEMENTS);
			}
			else if (windowType == 9)
			{
				InterfaceManager.instance.ToggleWindow(PWGlobal.WindowType.STATISTICS);
			}
			else if (windowType == 10)
			{
				InterfaceManager.instance.ToggleWindow(PWGlobal.WindowType.SCENARIO);
			}
			else if (windowType == 11)
			{
				InterfaceManager.instance.ToggleWindow(PWGlobal.WindowType.MAP);
			}
			else if (windowType == 12)
			{
				// Type 12 saves before the fade-out starts the farm loading.
				DataManager.instance.SaveGame();
				SceneFadeInOut.instance.FadeToBlack("ShowLoadingFarm");
			}
			else if (windowType == 13)
			{
				// Type 13 moves on to the building's own window when allowed. The controller is
				// kept in that case, so closing that window enters the building through the 20 to
				// 39 branch.
				if (buildingTeleportController != null)
				{
					int buildingIndex = BuildingNameToIndex(buildingTeleportController.GetCurrentBuildingName());
					if (CanShowBuildingWindow(buildingIndex))
					{
						ShowInfoWindow(buildingIndex);
					}
					else
					{
						buildingTeleportController.EnterBuilding();
						buildingTeleportController = null;
					}
				}
			}
			else if (windowType == 14)
			{
				// Type 14 unblocks the first-contact dialog buttons; it is also the only type
				// ShowInfoWindow allows while a dialog is open.
				DialogManager.instance.BlockFirstContactButtons(false);
			}
			else if (windowType == 15)
			{
				if (ecTeleportController != null)
				{
					ecTeleportController.EnterMinigame();
					ecTeleportController = null;
				}
			}
			else if (windowType >= 20 && windowType < 40)
			{
				if (buildingTeleportController != null)
				{
					buildingTeleportController.EnterBuilding();
					buildingTeleportController = null;
				}
			}
		}
	}
	
	public void ShowInfoWindow(int type)
	{
		// No window opens during a dialog (except type 14) or while a play toy is in use; these
		// early returns change nothing.
		if (DialogManager.instance && DialogManager.instance.dialog && type != 14) return;
		if (PlayToyManager.instance && PlayToyManager.instance.playing) return;

		GameSoundsManager.instance.PlaySound("showWindow", 0);

		locationWindow = false;
		buildingWindow = false;
		// windowType and both flags are reset before the switch, so an unlisted type such as 16
		// still overwrites them, after the sound, and then returns without showing the window or
		// blocking input.
		windowType = type;
		
		switch (windowType)
		{
		case 1:
			// Types 1 to 15 use numbered keys; for example, type 7 reads "TUT_TITLE_7" and
			// "TUT_DESC_7".
			locationInfoWindowTitle.text = Localization.Get("TUT_TITLE_" + windowType);
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 2:
			locationInfoWindowTitle.text = Localization.Get("TUT_TITLE_" + windowType);
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 3:
			locationInfoWindowTitle.text = Localization.Get("TUT_TITLE_" + windowType);
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 4:
			locationInfoWindowTitle.text = Localization.Get("TUT_TITLE_" + windowType);
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 5:
			locationInfoWindowTitle.text = Localization.Get("TUT_TITLE_" + windowType);
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 6:
			locationInfoWindowTitle.text = Localization.Get("TUT_TITLE_" + windowType);
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 7:
			locationInfoWindowTitle.text = Localization.Get("TUT_TITLE_" + windowType);
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 8:
			locationInfoWindowTitle.text = Localization.Get("TUT_TITLE_" + windowType);
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 9:
			locationInfoWindowTitle.text = Localization.Get("TUT_TITLE_" + windowType);
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 10:
			locationInfoWindowTitle.text = Localization.Get("TUT_TITLE_" + windowType);
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 11:
			locationInfoWindowTitle.text = Localization.Get("TUT_TITLE_" + windowType);
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 12:
			locationInfoWindowTitle.text = Localization.Get("TUT_TITLE_" + windowType);
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 13:
			locationInfoWindowTitle.text = Localization.Get("TUT_TITLE_" + windowType);
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 14:
			locationInfoWindowTitle.text = Localization.Get("TUT_TITLE_" + windowType);
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 15:
			locationInfoWindowTitle.text = Localization.Get("TUT_TITLE_" + windowType);
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 20:
			// Building types set buildingWindow so hiding writes tutorialBuildingWindow; the title
			// is the building's name key while the description stays numbered.
			buildingWindow = true;
			locationInfoWindowTitle.text = Localization.Get("CITY_BUILDING_BEAUTYSALON");
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 21:
			buildingWindow = true;
			locationInfoWindowTitle.text = Localization.Get("CITY_BUILDING_CAFE");
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 22:
			buildingWindow = true;
			locationInfoWindowTitle.text = Localization.Get("CITY_BUILDING_CINEMA");
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 23:
			buildingWindow = true;
			locationInfoWindowTitle.text = Localization.Get("CITY_BUILDING_DISCO");
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 24:
			buildingWindow = true;
			locationInfoWindowTitle.text = Localization.Get("CITY_BUILDING_FIREBRIGADE");
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 25:
			buildingWindow = true;
			locationInfoWindowTitle.text = Localization.Get("CITY_BUILDING_LIBRARY");
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 26:
			buildingWindow = true;
			locationInfoWindowTitle.text = Localization.Get("CITY_BUILDING_MUSEUM");
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 27:
			buildingWindow = true;
			locationInfoWindowTitle.text = Localization.Get("CITY_BUILDING_NEWSPAPER");
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 28:
			buildingWindow = true;
			locationInfoWindowTitle.text = Localization.Get("CITY_BUILDING_PHARMACY");
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 29:
			buildingWindow = true;
			locationInfoWindowTitle.text = Localization.Get("CITY_BUILDING_POLICE");
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 30:
			buildingWindow = true;
			locationInfoWindowTitle.text = Localization.Get("CITY_BUILDING_RESTAURANT");
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 31:
			buildingWindow = true;
			locationInfoWindowTitle.text = Localization.Get("CITY_BUILDING_SCHOOL");
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 32:
			buildingWindow = true;
			locationInfoWindowTitle.text = Localization.Get("CITY_BUILDING_THEATER");
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 33:
			buildingWindow = true;
			locationInfoWindowTitle.text = Localization.Get("PARK_BUILDING_CIRCUS");
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 34:
			buildingWindow = true;
			locationInfoWindowTitle.text = Localization.Get("PARK_BUILDING_PLAYGROUND");
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 35:
			buildingWindow = true;
			locationInfoWindowTitle.text = Localization.Get("PARK_BUILDING_SKATEPARK");
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 36:
			buildingWindow = true;
			locationInfoWindowTitle.text = Localization.Get("CITY_BUILDING_MAKEOVER_STUDIO");
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 37:
			buildingWindow = true;
			locationInfoWindowTitle.text = Localization.Get("CITY_BUILDING_SHOP");
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 38:
			buildingWindow = true;
			locationInfoWindowTitle.text = Localization.Get("CITY_BUILDING_UNIVERSITY");
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		case 39:
			buildingWindow = true;
			locationInfoWindowTitle.text = Localization.Get("CITY_BUILDING_HOSPITAL");
			locationInfoWindowDesc.text = Localization.Get("TUT_DESC_" + windowType);
			break;
		default:
			return;
		}
		// Input is blocked and the checkbox reset only for listed types, just before the window
		// toggles in.
		SetTutorial(true);
		
		locationInfoWindowDontShowAgain.value = false;
		
		locationInfoWindow.Toggle();
	}
	
	/// <summary>
	/// True while the flag at type is 0; type indexes tutorialInfoWindow directly, with no offset.
	/// </summary>
	public bool CanShowInfoWindow(int type)
	{
		if (DataManager.instance.gc.info.tutorialInfoWindow[type] == 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public bool CanShowBuildingWindow(int type)
	{
		// Expects a building type from 20 to 39, as BuildingNameToIndex returns, and shifts it to
		// an array index from 0 to 19.
		if (DataManager.instance.gc.info.tutorialBuildingWindow[type - 20] == 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public bool IsTutorialScenario()
	{
		// Scenario type 0 counts as the tutorial scenario.
		if (DataManager.instance.gc.info.scenarioType == 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public void SetTutorial(bool state)
	{
		tutorial = state;
		// The speed buttons are off exactly while the tutorial flag is on.
		TimeManager.instance.SpeedButtonsActive(!state);
		if (state)
		{
			HotKeyManager.instance.BlockAllKeys();
			BlockButtons(categoryButtons, true);
		}
		else
		{
			// Ending calls PrevKeysState rather than unblocking each key; the matching start
			// called BlockAllKeys, so calls belong in start and end pairs.
			HotKeyManager.instance.PrevKeysState();
			BlockButtons(categoryButtons, false);
		}
	}
	
	void BlockButtons(BoxCollider[] buttons, bool state)
	{
		if (buttons.Length > 0)
		{
			for (int i = 0; i < buttons.Length; i++)
			{
				// state true disables each collider so the category buttons ignore clicks; an
				// empty array leaves nothing to change.
				buttons[i].enabled = !state;
			}
		}
	}
	
	public void SetBuildingTeleportController(BuildingTeleportController btc) { this.buildingTeleportController = btc; }
	public void SetEcTeleportController(ECTeleportController ectc) { this.ecTeleportController = ectc; }
	
	/// <summary>
	/// Maps a building name to a building window type by adding 20 to its slot; e.g. "Cafe" is slot
	/// 1 and gives 21, the case that shows CITY_BUILDING_CAFE. An unknown name keeps slot 0 and
	/// returns 20, the same as "BeautySalon".
	/// </summary>
	public static int BuildingNameToIndex(string bName)
	{
		var idx = 0;
		
		switch (bName)
		{
		case "Pharmacy":        idx = 8;  break;
		case "Hospital":        idx = 19;  break;
		case "Shop":        idx = 17;  break;
		case "School":      idx = 11; break;
		case "BeautySalon": idx = 0;  break;
		case "Cafe":        idx = 1;  break;
		case "Disco":       idx = 3;    break;
		case "FireBrigade": idx = 4;  break;
		case "Library":     idx = 5;  break;
		case "Museum":      idx = 6;  break;
		case "Newspaper":   idx = 7;  break;
		case "Police":      idx = 9;  break;
		case "Restaurant":  idx = 10; break;
		case "Theater":     idx = 12; break;
		case "University":  idx = 18; break;
		case "Circus":      idx = 13; break;
		case "Playground":  idx = 14; break;
		case "SkatePark":   idx = 15; break;
		case "Cinema":      idx = 2;  break;
		case "MakeoverStudio": idx = 16;  break;
		}
		
		return idx + 20;
	}
	
}
