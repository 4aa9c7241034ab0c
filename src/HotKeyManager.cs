/*
 * Turns key presses into interface and build-mode calls, gated by blockKeys. While keys are
 * blocked, the menu and buildMode flags each let one key through as an exception. SwitchKeyState
 * sets such an exception and records it in prevMenu or prevBuildMode, and PrevKeysState later
 * reapplies the recorded one. Awake blocks every key, so EnableAllKeys or SwitchKeyState has to
 * run before any hotkey works.
 */
using UnityEngine;

public class HotKeyManager : MonoBehaviour 
{
	public static HotKeyManager instance;
	
	public KeyCode menuKey = KeyCode.Escape;
	
	public KeyCode achievementsKey = KeyCode.A;
	public KeyCode statisticsKey = KeyCode.S;
	public KeyCode scenarioProgressKey = KeyCode.P;
	
	public KeyCode buildModeKey = KeyCode.C;
	
	public KeyCode mapKey = KeyCode.M;
	public KeyCode backpackKey = KeyCode.B;
	public KeyCode newspaperKey = KeyCode.N;
	public KeyCode quickTravelKey = KeyCode.Q;
	
	public bool blockKeys;
	
	private bool buildMode;
	private bool menu;
	
	private bool prevBuildMode;
	private bool prevMenu;
	
	
	void Awake () 
	{
		instance = this;
		BlockAllKeys();
	}
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		// The else-if chain handles at most one of these keys per frame, checked in this order.
		if(!blockKeys){
			if(Input.GetKeyDown(achievementsKey)){
				InterfaceManager.instance.ToogleAchievements();
			}
			else if(Input.GetKeyDown(statisticsKey)){
				InterfaceManager.instance.ToogleStatistics();
			}
			else if(Input.GetKeyDown(scenarioProgressKey)){
				InterfaceManager.instance.ToogleScenario();
			}
			else if(Input.GetKeyDown(mapKey)){
				// The map key is ignored in the farm scene.
				if(Application.loadedLevelName != PWGlobal.Location["FARM"]){
					InterfaceManager.instance.ToggleMap();
				}
			}
			else if(Input.GetKeyDown(backpackKey)){
				InterfaceManager.instance.ToggleBackpack();
			}
			else if(Input.GetKeyDown(newspaperKey)){
				InterfaceManager.instance.ToggleNewspaper();
			}
			else if(Input.GetKeyDown(quickTravelKey)){
				InterfaceManager.instance.ToggleQuickTravel();
			}
		}
		
		// The menu key still works while keys are blocked if menu is the exception.
		if(!blockKeys || menu){
			if(Input.GetKeyDown(menuKey)){
				InterfaceManager.instance.TooglePause();
			}
		}
		
		// Build mode toggles only on the farm; the current BuildManager state decides whether this
		// press enters or exits, and GUIBuildManager takes the same step.
		if(!blockKeys || buildMode){
			if(Application.loadedLevelName == PWGlobal.Location["FARM"]){
				if(Input.GetKeyDown(buildModeKey)){
					if(!BuildManager.instance.building){
						BuildManager.instance.EnterBuildMode();
						GUIBuildManager.instance.EnterBuildMode();
					}
					else {
						BuildManager.instance.ExitBuildMode();
						GUIBuildManager.instance.ExitBuildMode();
					}
				}
			}
		}
	}
	
	public void BlockAllKeys(){
		blockKeys = true;
		menu = false;
		buildMode = false;
	}
	
	public void EnableAllKeys(){
		blockKeys = false;
		menu = true;
		buildMode = true;
		// Nothing is left to restore once every key works again.
		prevMenu = false;
		prevBuildMode = false;
	}
	
	/// <summary>
	/// With state true everything is blocked except the named key; with state false every key is
	/// enabled and the named flag and its record are cleared. Any other type only blocks or
	/// enables. Example: ("menu", true) leaves blockKeys true, menu true and prevMenu true.
	/// </summary>
	public void SwitchKeyState(string type, bool state){
		if(state){
			BlockAllKeys();
		}
		else {
			EnableAllKeys();
		}
		
		if(type == "menu"){
			prevMenu = state;
			menu = state;
		}
		else if(type == "buildMode") {
			prevBuildMode = state;
			buildMode = state;
		}
	}
	
	/// <summary>
	/// BlockAllKeys leaves the prev flags untouched, so this can restore an exception after a full
	/// block; if both are recorded, menu wins.
	/// </summary>
	public void PrevKeysState(){
		
		if(prevMenu){
			SwitchKeyState("menu", true);
		}
		else if(prevBuildMode){
			SwitchKeyState("buildMode", true);
		}
		else {
			EnableAllKeys();
		}
	}
}
