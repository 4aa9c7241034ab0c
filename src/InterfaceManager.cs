/*
 * Coordinates the HUD and the modal windows (achievements, statistics, quick travel, backpack,
 * newspaper, scenario, map, pause) so that only one is shown at a time. activeWindow holds the
 * open window and inTransition marks a show or hide in progress; a request for another window
 * while one is open or moving is stored in toOpenWindow and the open one is hidden.
 * FinishedHidingWindow then clears activeWindow and opens the queued window through
 * ShowToOpenWindow, while EndTransition ends a show. Once InitiateInterface has run, Update keeps
 * the money label and the three stat sliders in step with the active pony.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InterfaceManager : MonoBehaviour 
{
	public static InterfaceManager instance;
	
	/// <summary>
	/// Set while a window is open or changing; TooglePonyList is ignored while it is true.
	/// </summary>
	public bool guiInterface;
	
	/// <summary>
	/// Indexed by SettingsManager.guiColor; guiColorsDark gives the hover shade at the same index,
	/// so both arrays need an entry there.
	/// </summary>
	public Color[] guiColors;
	
	public Color[] guiColorsDark;
	
	
	public UILabel labelName;
	public UILabel labelMoney;
	
	public UISlider sliderHunger;
	public UISlider sliderEnergy;
	public UISlider sliderLook;
	
	public GameObject avatar3d;
	
	public float messageDutation = 2.0f;
	
	public UILabel messageLabel;
	
	public GameObject floatingMsgPrefab;
	
	public GameObject pauseInfo;
	
	public UISprite moodIcon;
	
	[HideInInspector]
	public bool inTransition;
	
	/// <summary>
	/// Guards Update so nothing is read from DataManager before InitiateInterface.
	/// </summary>
	public bool interfaceInitiated;
	
	public List<UISprite> coloredSprites = new List<UISprite>();
	public List<UIButton> coloredButtons = new List<UIButton>();
	
	/// <summary>
	/// NONE when no window is open; it stays set during a hide until FinishedHidingWindow clears
	/// it.
	/// </summary>
	private PWGlobal.WindowType activeWindow;
	
	/// <summary>
	/// Window to open after the current hide; ZERO_SPEED queues pausing time in place of a window.
	/// </summary>
	private PWGlobal.WindowType toOpenWindow;
	
	private GameObject[] coloredObjects;
	
	void Awake () 
	{
		instance = this;
		
		// An object can carry both a UISprite and a UIButton, and then it lands in both lists.
		coloredObjects = GameObject.FindGameObjectsWithTag("Colored");
		if(coloredObjects != null && coloredObjects.Length > 0){
			for(int i = 0; i < coloredObjects.Length; i++){
				UISprite coloredSprite = coloredObjects[i].GetComponent<UISprite>();
				if(coloredSprite != null){
					coloredSprites.Add(coloredSprite); 
				}
				
				UIButton coloredButton = coloredObjects[i].GetComponent<UIButton>();
				if(coloredButton != null){
					coloredButtons.Add(coloredButton); 
				}
			}
		}
		
	}
	
	void Start () 
	{
		activeWindow = PWGlobal.WindowType.NONE;
		
		toOpenWindow = PWGlobal.WindowType.NONE;
	}
	
	void Update () 
	{
		if(interfaceInitiated){
			// Casting to float before dividing avoids integer division, so hunger 75 gives 0.75
			// rather than 0; values are taken as 0..100 for the 0..1 slider.
			labelMoney.text = DataManager.instance.gc.info.money.ToString();
			
			sliderHunger.value = (float)DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].hunger / 100;
			sliderEnergy.value = (float)DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].energy / 100;
			sliderLook.value = (float)DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].look / 100;
		}
	}
	
	public void InitiateInterface(){
		
		// The name is set only here and not in Update, so a changed name or active pony needs
		// another call.
		labelName.text = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].name;
		labelMoney.text = DataManager.instance.gc.info.money.ToString();
		
		sliderHunger.value = (float)DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].hunger / 100;
		sliderEnergy.value = (float)DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].energy / 100;
		sliderLook.value = (float)DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].look / 100;
		
		UpdateGuiColor();
		
		PonyLookManager.instance.SetPonyLook(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony]);
		
		// Set last, so Update only starts refreshing once every widget has been filled.
		interfaceInitiated = true;
	}
	
	public void UpdateGuiColor(){
		
		foreach(UISprite coloredSprite in coloredSprites){
			coloredSprite.color = guiColors[SettingsManager.guiColor];
		}
		
		foreach(UIButton coloredButton in coloredButtons){
			// The tweenTarget's widget is colored directly, and defaultColor and hover are set so
			// the button's own normal and hover transitions use the new colors.
			coloredButton.tweenTarget.GetComponent<UIWidget>().color = guiColors[SettingsManager.guiColor];
			coloredButton.defaultColor = guiColors[SettingsManager.guiColor];
			coloredButton.hover = guiColorsDark[SettingsManager.guiColor];
		}
	}
	
	/// <summary>
	/// Acts directly only when no transition is running and either no window or this one is open;
	/// otherwise this window is queued and the open one hidden. In the tutorial scenario a request
	/// shows info window 8 in place of the window if the tutorial allows it, none is running and
	/// the achievements flag is false. The same ids appear again in ShowToOpenWindow and must
	/// match.
	/// </summary>
	public void ToogleAchievements(){
		if(!inTransition && (activeWindow == PWGlobal.WindowType.NONE || activeWindow == PWGlobal.WindowType.ACHIEVEMENTS)){
			if(TutorialManager.instance.IsTutorialScenario() && TutorialManager.instance.CanShowInfoWindow(8) && !TutorialManager.instance.tutorial && !AchievementsManager.instance.achievements){
				TutorialManager.instance.ShowInfoWindow(8);
			}
			else {
				ToggleWindow(PWGlobal.WindowType.ACHIEVEMENTS);	
			}
		} 
		else {
			toOpenWindow = PWGlobal.WindowType.ACHIEVEMENTS;
			HideActiveWindow();
		}
	}
	
	/// <summary>
	/// Same flow as ToogleAchievements, with info window 9.
	/// </summary>
	public void ToogleStatistics(){
		if(!inTransition && (activeWindow == PWGlobal.WindowType.NONE || activeWindow == PWGlobal.WindowType.STATISTICS)){
			if(TutorialManager.instance.IsTutorialScenario() && TutorialManager.instance.CanShowInfoWindow(9) && !TutorialManager.instance.tutorial && !StatisticsManager.instance.statistics){
				TutorialManager.instance.ShowInfoWindow(9);
			}
			else {
				ToggleWindow(PWGlobal.WindowType.STATISTICS);
			}
		} 
		else {
			toOpenWindow = PWGlobal.WindowType.STATISTICS;
			HideActiveWindow();
		}
	}
	
	/// <summary>
	/// Same flow as ToogleAchievements, with info window 7.
	/// </summary>
	public void ToggleQuickTravel(){
		if(!inTransition && (activeWindow == PWGlobal.WindowType.NONE || activeWindow == PWGlobal.WindowType.QUICK_TRAVEL)){
			if(TutorialManager.instance.IsTutorialScenario() && TutorialManager.instance.CanShowInfoWindow(7) && !TutorialManager.instance.tutorial && !QuickTravelManager.instance.quickTravel){
				TutorialManager.instance.ShowInfoWindow(7);
			}
			else {
				ToggleWindow(PWGlobal.WindowType.QUICK_TRAVEL);
			}
		} 
		else {
			toOpenWindow = PWGlobal.WindowType.QUICK_TRAVEL;
			HideActiveWindow();
		}
	}
	
	/// <summary>
	/// Same flow as ToogleAchievements, with info window 5.
	/// </summary>
	public void ToggleBackpack(){
		if(!inTransition && (activeWindow == PWGlobal.WindowType.NONE || activeWindow == PWGlobal.WindowType.BACKPACK)){
			if(TutorialManager.instance.IsTutorialScenario() && TutorialManager.instance.CanShowInfoWindow(5) && !TutorialManager.instance.tutorial && !BackpackManager.instance.backpack){
				TutorialManager.instance.ShowInfoWindow(5);
			}
			else {
				ToggleWindow(PWGlobal.WindowType.BACKPACK);	
			}
		} 
		else {
			toOpenWindow = PWGlobal.WindowType.BACKPACK;
			HideActiveWindow();
		}
	}
	
	/// <summary>
	/// Same flow as ToogleAchievements, with info window 6.
	/// </summary>
	public void ToggleNewspaper(){
		if(!inTransition && (activeWindow == PWGlobal.WindowType.NONE || activeWindow == PWGlobal.WindowType.NEWSPAPER)){
			if(TutorialManager.instance.IsTutorialScenario() && TutorialManager.instance.CanShowInfoWindow(6) && !TutorialManager.instance.tutorial && !NewspaperManager.instance.newspaper){
				TutorialManager.instance.ShowInfoWindow(6);
			}
			else {
				ToggleWindow(PWGlobal.WindowType.NEWSPAPER);	
			}
		} 
		else {
			toOpenWindow = PWGlobal.WindowType.NEWSPAPER;
			HideActiveWindow();
		}
	}
	
	/// <summary>
	/// Same flow as ToogleAchievements, with info window 10.
	/// </summary>
	public void ToogleScenario(){
		if(!inTransition && (activeWindow == PWGlobal.WindowType.NONE || activeWindow == PWGlobal.WindowType.SCENARIO)){
			if(TutorialManager.instance.IsTutorialScenario() && TutorialManager.instance.CanShowInfoWindow(10) && !TutorialManager.instance.tutorial && !ScenarioManager.instance.scenario){
				TutorialManager.instance.ShowInfoWindow(10);
			}
			else {
				ToggleWindow(PWGlobal.WindowType.SCENARIO);
			}
		} 
		else {
			toOpenWindow = PWGlobal.WindowType.SCENARIO;
			HideActiveWindow();
		}
	}
	
	/// <summary>
	/// Same flow as ToogleAchievements, with info window 11; HotKeyManager doesn't call this in the
	/// farm scene.
	/// </summary>
	public void ToggleMap(){
		if(!inTransition && (activeWindow == PWGlobal.WindowType.NONE || activeWindow == PWGlobal.WindowType.MAP)){
			if(TutorialManager.instance.IsTutorialScenario() && TutorialManager.instance.CanShowInfoWindow(11) && !TutorialManager.instance.tutorial && !MapManager.instance.map){
				TutorialManager.instance.ShowInfoWindow(11);
			}
			else {
				ToggleWindow(PWGlobal.WindowType.MAP);
			}
		} 
		else {
			toOpenWindow = PWGlobal.WindowType.MAP;
			HideActiveWindow();
		}
	}
	
	/// <summary>
	/// Pause skips the tutorial info check and resets the pause help before it opens.
	/// </summary>
	public void TooglePause(){
		if(!inTransition && (activeWindow == PWGlobal.WindowType.NONE || activeWindow == PWGlobal.WindowType.PAUSE)){
			PauseManager.instance.ResetHelp();
			ToggleWindow(PWGlobal.WindowType.PAUSE);
		} 
		else {
			toOpenWindow = PWGlobal.WindowType.PAUSE;
			HideActiveWindow();
		}
	}
	
	public void TooglePonyList(){
		if(!guiInterface){
			PonyListManager.instance.TooglePonyList();
		}
	}
	
	/// <summary>
	/// Always hides the open window; speed zero is applied once hiding finishes. With no window
	/// open there is nothing to hide, so it is applied at once.
	/// </summary>
	public void ToggleZeroSpeed(){
		toOpenWindow = PWGlobal.WindowType.ZERO_SPEED;
		HideActiveWindow();
		if(activeWindow == PWGlobal.WindowType.NONE){
			FinishedHidingWindow();
		}
	}
	
	public void ToggleWindow(PWGlobal.WindowType windowType){
		// A dialog or a play-toy session blocks every window except pause.
		if(DialogManager.instance && DialogManager.instance.dialog && windowType != PWGlobal.WindowType.PAUSE){
			return;
		}
		
		if(PlayToyManager.instance && PlayToyManager.instance.playing && windowType != PWGlobal.WindowType.PAUSE){
			return;
		}
		
		// A running tutorial blocks every window, pause included. These early returns leave
		// activeWindow, inTransition and guiInterface unchanged.
		if(TutorialManager.instance && TutorialManager.instance.tutorial){
			return;
		}
		
		// Set before the manager call. When this window was already open, the manager toggle
		// called below is the same one HideActiveWindow uses to close it, and activeWindow keeps
		// this type until FinishedHidingWindow.
		activeWindow = windowType;
		
		if(windowType == PWGlobal.WindowType.ACHIEVEMENTS){
			GameSoundsManager.instance.PlaySound("showGablote", 0f, false);
			AchievementsManager.instance.ToogleAchievements();
		}
		else if(windowType == PWGlobal.WindowType.STATISTICS){
			GameSoundsManager.instance.PlaySound("showWindow", 0f, false);
			StatisticsManager.instance.ToogleStatistics();
		}
		else if(windowType == PWGlobal.WindowType.QUICK_TRAVEL){
			GameSoundsManager.instance.PlaySound("showWindow", 0f, false);
			QuickTravelManager.instance.ToggleQuickTravel();
		}
		else if(windowType == PWGlobal.WindowType.BACKPACK){
			GameSoundsManager.instance.PlaySound("showWindow", 0f, false);
			BackpackManager.instance.ToogleBackpack();
		}
		else if(windowType == PWGlobal.WindowType.NEWSPAPER){
			GameSoundsManager.instance.PlaySound("showWindow", 0f, false);
			NewspaperManager.instance.ToogleNewspaper();
		}
		else if(windowType == PWGlobal.WindowType.SCENARIO){
			GameSoundsManager.instance.PlaySound("showWindow", 0f, false);
			ScenarioManager.instance.ToogleScenario();
		}
		else if(windowType == PWGlobal.WindowType.MAP){
			GameSoundsManager.instance.PlaySound("showWindow", 0f, false);
			MapManager.instance.ToggleMap();
		}
		else if(windowType == PWGlobal.WindowType.PAUSE){
			GameSoundsManager.instance.PlaySound("showWindow", 0f, false);
			PauseManager.instance.Pause();
		}
		
		// The speed buttons stay off until EndTransition or FinishedHidingWindow turns them back
		// on.
		TimeManager.instance.SpeedButtonsActive(false);
		
		inTransition = true;
		
		guiInterface = true;
	}
	
	/// <summary>
	/// Closes the window by calling the same manager toggle that opened it. activeWindow is left
	/// set, so the window counts as open until FinishedHidingWindow; with no window open it returns
	/// without touching any flag.
	/// </summary>
	public void HideActiveWindow(){
		
		if(activeWindow == PWGlobal.WindowType.NONE){
			return;
		}
		
		if(activeWindow == PWGlobal.WindowType.ACHIEVEMENTS){
			GameSoundsManager.instance.PlaySound("showGablote", 0f, false);
			AchievementsManager.instance.ToogleAchievements();
		}
		else if(activeWindow == PWGlobal.WindowType.STATISTICS){
			GameSoundsManager.instance.PlaySound("showWindow", 0f, false);
			StatisticsManager.instance.ToogleStatistics();
		}
		else if(activeWindow == PWGlobal.WindowType.QUICK_TRAVEL){
			GameSoundsManager.instance.PlaySound("showWindow", 0f, false);
			QuickTravelManager.instance.ToggleQuickTravel();
		}
		else if(activeWindow == PWGlobal.WindowType.BACKPACK){
			GameSoundsManager.instance.PlaySound("showWindow", 0f, false);
			BackpackManager.instance.ToogleBackpack();
		}
		else if(activeWindow == PWGlobal.WindowType.NEWSPAPER){
			GameSoundsManager.instance.PlaySound("showWindow", 0f, false);
			NewspaperManager.instance.ToogleNewspaper();
		}
		else if(activeWindow == PWGlobal.WindowType.SCENARIO){
			GameSoundsManager.instance.PlaySound("showWindow", 0f, false);
			ScenarioManager.instance.ToogleScenario();
		}
		else if(activeWindow == PWGlobal.WindowType.MAP){
			GameSoundsManager.instance.PlaySound("showWindow", 0f, false);
			MapManager.instance.ToggleMap();
		}
		else if(activeWindow == PWGlobal.WindowType.PAUSE){
			GameSoundsManager.instance.PlaySound("showWindow", 0f, false);
			PauseManager.instance.Pause();
		}
	
		inTransition = true;
		
		guiInterface = true;
	}
	
	/// <summary>
	/// Repeats each toggle's tutorial check without the transition test, since FinishedHidingWindow
	/// has just cleared inTransition and activeWindow. NONE does nothing.
	/// </summary>
	public void ShowToOpenWindow(){
		if(toOpenWindow == PWGlobal.WindowType.ACHIEVEMENTS){
			
			if(TutorialManager.instance.IsTutorialScenario() && TutorialManager.instance.CanShowInfoWindow(8) && !TutorialManager.instance.tutorial && !AchievementsManager.instance.achievements){
				TutorialManager.instance.ShowInfoWindow(8);
			}
			else {
				ToggleWindow(PWGlobal.WindowType.ACHIEVEMENTS);
			}
			
		}
		else if(toOpenWindow == PWGlobal.WindowType.STATISTICS){
			
			if(TutorialManager.instance.IsTutorialScenario() && TutorialManager.instance.CanShowInfoWindow(9) && !TutorialManager.instance.tutorial && !StatisticsManager.instance.statistics){
				TutorialManager.instance.ShowInfoWindow(9);
			}
			else {
				ToggleWindow(PWGlobal.WindowType.STATISTICS);
			}
			
		}
		else if(toOpenWindow == PWGlobal.WindowType.QUICK_TRAVEL){
			
			if(TutorialManager.instance.IsTutorialScenario() && TutorialManager.instance.CanShowInfoWindow(7) && !TutorialManager.instance.tutorial && !QuickTravelManager.instance.quickTravel){
				TutorialManager.instance.ShowInfoWindow(7);
			}
			else {
				ToggleWindow(PWGlobal.WindowType.QUICK_TRAVEL);
			}
			
		}
		else if(toOpenWindow == PWGlobal.WindowType.BACKPACK){
			
			if(TutorialManager.instance.IsTutorialScenario() && TutorialManager.instance.CanShowInfoWindow(5) && !TutorialManager.instance.tutorial && !BackpackManager.instance.backpack){
				TutorialManager.instance.ShowInfoWindow(5);
			}
			else {
				ToggleWindow(PWGlobal.WindowType.BACKPACK);
			}
			
		}
		else if(toOpenWindow == PWGlobal.WindowType.NEWSPAPER){
			
			if(TutorialManager.instance.IsTutorialScenario() && TutorialManager.instance.CanShowInfoWindow(6) && !TutorialManager.instance.tutorial && !NewspaperManager.instance.newspaper){
				TutorialManager.instance.ShowInfoWindow(6);
			}
			else {
				ToggleWindow(PWGlobal.WindowType.NEWSPAPER);
			}
			
		}
		else if(toOpenWindow == PWGlobal.WindowType.SCENARIO){
			
			if(TutorialManager.instance.IsTutorialScenario() && TutorialManager.instance.CanShowInfoWindow(10) && !TutorialManager.instance.tutorial && !ScenarioManager.instance.scenario){
				TutorialManager.instance.ShowInfoWindow(10);
			}
			else {
				ToggleWindow(PWGlobal.WindowType.SCENARIO);
			}
			
		}
		else if(toOpenWindow == PWGlobal.WindowType.MAP){
			
			if(TutorialManager.instance.IsTutorialScenario() && TutorialManager.instance.CanShowInfoWindow(11) && !TutorialManager.instance.tutorial && !MapManager.instance.map){
				TutorialManager.instance.ShowInfoWindow(11);
			}
			else {
				ToggleWindow(PWGlobal.WindowType.MAP);
			}
			
		}
		else if(toOpenWindow == PWGlobal.WindowType.PAUSE){
			ToggleWindow(PWGlobal.WindowType.PAUSE);
		}
		else if(toOpenWindow == PWGlobal.WindowType.ZERO_SPEED){
			// No window opens here, so besides pausing time this clears guiInterface and turns the
			// speed buttons back on.
			TimeManager.instance.Pause();
			guiInterface = false;
			
			TimeManager.instance.SpeedButtonsActive(true);
		}
	}
	
	/// <summary>
	/// Clears activeWindow before opening the queued window, so ToggleWindow can set it again. The
	/// queue is cleared after the open call.
	/// </summary>
	public void FinishedHidingWindow(){
		inTransition = false;
		
		// Turned on here so that a queued window's ToggleWindow can turn them off again.
		TimeManager.instance.SpeedButtonsActive(true);
		
		activeWindow = PWGlobal.WindowType.NONE;
		
		if(toOpenWindow != PWGlobal.WindowType.NONE){
			ShowToOpenWindow();
			toOpenWindow = PWGlobal.WindowType.NONE;
		}
		else {
			// Cleared only when nothing follows; a queued window keeps guiInterface set.
			guiInterface = false;
		}
	}
	
	/// <summary>
	/// Each call starts its own timer and no earlier one is stopped: with a 2-second duration,
	/// messages at 0 s and 1.5 s leave the second one cleared at 2 s.
	/// </summary>
	public void ShowMessage(string msg){
		messageLabel.text = msg;
		StartCoroutine(WaitAndHideMessage ());
	}
	
	private IEnumerator WaitAndHideMessage(){
		yield return new WaitForSeconds(messageDutation);
		
		messageLabel.text = string.Empty;
	}
	
	public void ShowFloatingMessage(string msg){
		// The prefab instance goes under messageLabel's parent and must carry a UILabel and a
		// TweenPosition.
		GameObject inst = NGUITools.AddChild(messageLabel.transform.parent.gameObject, floatingMsgPrefab);
		inst.GetComponent<UILabel>().text = msg;
		// The callback is bound by method name on the singleton, so OnFloatingMessageFinished must
		// keep that name.
		inst.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(instance, "OnFloatingMessageFinished"));
	    
	} 
	
	public void OnFloatingMessageFinished(){
		// UITweener.current is the tweener whose onFinished is firing, so only this message's
		// object is destroyed.
		if(UITweener.current){
			Destroy(UITweener.current.gameObject);
		}
	}
	
	/// <summary>
	/// Ends a show started by ToggleWindow; unlike FinishedHidingWindow it leaves activeWindow, the
	/// queue and guiInterface as they are.
	/// </summary>
	public void EndTransition(){
		inTransition = false;
		TimeManager.instance.SpeedButtonsActive(true);
	}
}
