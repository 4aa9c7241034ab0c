/*
 * Runs the quick-travel map window: it toggles the window's scale tween, places a compass needle
 * on the current location and turns a clicked location into a scene load. ToggleQuickTravel starts
 * the tween. TweenScaleFinished flips the open state and tells InterfaceManager whether the window
 * finished opening or hiding. TravelToLocation picks a scene name from the clicked button.
 * LoadLevel then clears sleep and shower on the active pony, saves, and fades to the loading
 * screen.
 */
using UnityEngine;

public class QuickTravelManager : MonoBehaviour {

	public static QuickTravelManager instance;
	
	public bool quickTravel;
	public UIPanel panel;
	
	public UIButton[] buttons;
	
	public CompasNeedleController cnc;
	
	public string levelToLoad;
	
	private TweenScale ts;
	/// <summary>
	/// Set while the scale tween runs, so a second toggle cannot start until TweenScaleFinished
	/// clears it.
	/// </summary>
	private bool tween;
	
	public int currentLocation;

	// Use this for initialization
	void Awake () 
	{
		instance = this;
		quickTravel = false;
		
		ts = panel.gameObject.GetComponent<TweenScale>();
	}
	
	// Use this for initialization
	void Start () 
	{
		// Marks the current location's button by giving it the selected sprite for its normal,
		// hover and pressed states.
		if(buttons[currentLocation])
		{
			buttons[currentLocation].normalSprite = "fasttrravel_icon_selected";
			buttons[currentLocation].hoverSprite = "fasttrravel_icon_selected";
			buttons[currentLocation].pressedSprite = "fasttrravel_icon_selected";
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void ToggleQuickTravel()
	{
		if(!tween)
		{
			ts.Toggle();
			tween = true;
		}
	}
	
	public void TweenScaleFinished()
	{
		// quickTravel is still false here when the window has just opened, so the needle is placed
		// before the flag flips.
		if(!quickTravel)
		{
			cnc.Init(buttons[currentLocation].transform.position);
		}
		
		quickTravel = !quickTravel;
		
		tween = false;
		
		if(quickTravel)
		{
			InterfaceManager.instance.EndTransition();
		}
		else
		{
			InterfaceManager.instance.FinishedHidingWindow();
		}
	}
	
	public void TravelToLocation()
	{
		if(UIEventTrigger.current)
		{
			// The location index is the first character of the clicked object's name, so a name
			// starting with "3" loads the forest. Indices outside 0-5 match no case and load
			// nothing.
			int which = int.Parse(UIEventTrigger.current.name.Substring(0,1));
			if(which == currentLocation)
			{
				InterfaceManager.instance.ToggleQuickTravel();
				return;
			}
			
			switch(which)
			{
			case 0:
				levelToLoad = "(11)City";
				LoadLevel();
				break;
			case 1:
				levelToLoad = "(12)Park";
				LoadLevel();
				break;
			case 2:
				levelToLoad = "(14)Ponds";
				LoadLevel();
				break;
			case 3:
				levelToLoad = "(15)Forest";
				LoadLevel();
				break;
			case 4:
				levelToLoad = "(13)Entertainment Center";
				LoadLevel();
				break;
			case 5:
				levelToLoad = "(10)Farm";
				LoadLevel();
				break;
			}
		}
	}
	
	private void LoadLevel()
	{
		// Waking up and ending the shower both happen before SaveGame, so the saved state already
		// has these actions cleared.
		if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].sleeping == 1)
		{
			ActionsManager.instance.WakeUp ();
		}
		
		if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].takingShower == 1)
		{
			ActionsManager.instance.EndShower();
		}
		
		panel.enabled = false;
		
		DataManager.instance.SaveGame();
		
		LoadingManager.instance.levelToLoad = levelToLoad;
		SceneFadeInOut.instance.FadeToBlack("ShowLoadingFarm");
	}
}
