/*
 * Handles the player stepping into a building's trigger. The pony is stopped, and in the tutorial
 * scenario entry may wait behind an info window. EnterBuilding then checks opening hours, mood and
 * age. The makeover studio saves and loads its own scene; every other building fills
 * BuildingManager's labels, icon and texture and opens the building interface. Every frame, Update
 * exits a pony that is working, learning or inside once this building is current and its hours
 * have ended.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingTeleportController: MonoBehaviour {
	public bool makeoverStudio;
	//godziny działania
	public Vector2 openTimeFrom;
	/// <summary>
	/// Like openTimeFrom, x is the hour and y the minute; OpenHours truncates both to int.
	/// </summary>
	public Vector2 openTimeTo;
	public Texture2D texture;
	public GameObject centerPanel;
	/// <summary>
	/// Copied to BuildingManager in BuildingName, which only the non-studio path calls.
	/// </summary>
	public PWGlobal.OccupationType occupType;
	/// <summary>
	/// When set, only a pony whose mood equals PWGlobal.Mood[0] may enter; any other mood gets the
	/// mood window.
	/// </summary>
	public bool checkIfIsHappy;
	/// <summary>
	/// When set, a pony with isChild == 1 is refused with the child window.
	/// </summary>
	public bool checkIfIsChild;

	/// <summary>
	/// Read from the parent's name in Start. It picks the switch case and is compared against
	/// BuildingManager.currentBuilding in Update.
	/// </summary>
	private string buildingName;
	
	private bool open;
	private bool enter;
	
	/// <summary>
	/// Slot in the pony's tutBuildingsVisited array that is set to 1 on entry: 16 for the studio,
	/// otherwise the value from the switch.
	/// </summary>
	private int bIndex;
	
	void Start(){
		buildingName = transform.parent.name;
	}

	void Update(){
		// Only the current building acts. The pony is made to leave only when no BuildingManager
		// action is running, so a running action finishes even after closing time.
		if(BuildingManager.instance.currentBuilding == buildingName){
			if(!OpenHours()){
				if(BuildingManager.instance.ponyInBuilding || BuildingManager.instance.job || BuildingManager.instance.learn){
					if(!BuildingManager.instance.action){
						if(BuildingManager.instance.job){
							BuildingManager.instance.StopWork();
						}
						if(BuildingManager.instance.learn){
							BuildingManager.instance.StopLearn();
						}
						BuildingManager.instance.ExitBuildingAndShowOpenHours();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Kept from the last trigger so EnterBuilding, which the tutorial may call later, still knows
	/// which player object entered.
	/// </summary>
	Collider other;
	
	void OnTriggerEnter(Collider enteringCollider) {
		other = enteringCollider;
		if (other.tag == "Player") {
			//Zatrzymaj ruch ponyka
			other.GetComponent<PonyMovementController> ().StopMove ();
			other.GetComponent<PonyMovementController>().canMove = false;
			
			// Window 13 takes priority over the building's own window. In either case
			// TutorialManager keeps this controller so it can call EnterBuilding once the window
			// is dealt with.
			if (TutorialManager.instance.IsTutorialScenario() && !TutorialManager.instance.tutorial) {
				// Activation of information window about entrance to the building's scene
				if(TutorialManager.instance.CanShowInfoWindow(13)){
					TutorialManager.instance.SetBuildingTeleportController(this);
					TutorialManager.instance.ShowInfoWindow(13);
				}
				else if(TutorialManager.instance.CanShowBuildingWindow(TutorialManager.BuildingNameToIndex(buildingName))){
					TutorialManager.instance.SetBuildingTeleportController(this);
					TutorialManager.instance.ShowInfoWindow(TutorialManager.BuildingNameToIndex(buildingName));
				} else {
					EnterBuilding();
				}
			} else {
				EnterBuilding();
			}
		}
	}

	public void EnterBuilding(){
		// Cleared first so a result from an earlier entry never carries over.
		enter = false;
		if(makeoverStudio){
			// Set for every answer, as the refusal and hours windows give the pony back its moves.
			BuildingManager.instance.player = other.gameObject;
			if(OpenHours()){
				if(checkIfIsHappy){
					// Mood is tested before age, so an unhappy child sees the mood window rather
					// than the child window.
					if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].mood == PWGlobal.Mood[0]){
						if(checkIfIsChild){
							if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].isChild == 1){
								enter = false;
								BuildingManager.instance.SwitchInfoWindow(true, "child");
							}
							else{
								enter = true;
							}
						}
						else{
							enter = true;
						}
					}
					else{
						enter = false;
						BuildingManager.instance.SwitchInfoWindow(true, "mood");
					}
				}
				else{
					if(checkIfIsChild){
						if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].isChild == 1){
							enter = false;
							BuildingManager.instance.SwitchInfoWindow(true, "child");
						}
						else{
							enter = true;
						}
					}
					else{
						enter = true;
					}
				}
				
				// On the studio path the visited flag is saved before the fade, because a new
				// scene is loaded next.
				if(enter){
					bIndex = 16;
					DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tutBuildingsVisited[bIndex] = 1;
					DataManager.instance.SaveGame();
					
					LoadingManager.instance.levelToLoad = "(16)MakeoverStudio";
					SceneFadeInOut.instance.FadeToBlack("ShowLoadingFarm");
				}
			}
			else{
				//Informacja o godzinach działania
				BuildingManager.instance.inBuilding = true;
				BuildingManager.instance.buildingOpenNameLabel.text = Localization.Get("CITY_BUILDING_MAKEOVER_STUDIO");
				// BuildingName is not called on this path, so the label is built here. For
				// example, from (9,0) to (17,30) gives 9:00 - 17:30, with minutes padded to two
				// digits.
				BuildingManager.instance.buildingOpenHoursLabel.text = openTimeFrom.x + ":" + ((int)openTimeFrom.y).ToString("D2") + " - " + openTimeTo.x + ":" + ((int)openTimeTo.y).ToString("D2");
				BuildingManager.instance.ExitOpenHours(false);
			}
		}
		else{
			// Other buildings set inBuilding and player before any check, so these hold even when
			// entry is refused.
			BuildingManager.instance.inBuilding = true;
			BuildingManager.instance.player = other.gameObject;
			
			open = OpenHours();
			
			BuildingManager.instance.centerPanel = centerPanel;
			// Maps the parent name to a visited slot, a localization key and an icon. A name with
			// no case leaves bIndex, the labels and the icon as they were, and skips BuildingName.
			switch(buildingName){
				case "Pharmacy":
					bIndex = 8;
					BuildingName ("CITY_BUILDING_PHARMACY", buildingName);
					BuildingManager.instance.buildingIcon.spriteName = "b.icon_pharmacy2";
					break;
				case "Hospital":
					bIndex = 19;
					BuildingName ("CITY_BUILDING_HOSPITAL", buildingName);
					BuildingManager.instance.buildingIcon.spriteName = "b.icon_pharmacy";
					break;
				case "Shop":
					bIndex = 17;
					BuildingName ("CITY_BUILDING_SHOP", buildingName);
					BuildingManager.instance.buildingIcon.spriteName = "b.icon_shop";
					break;
				case "School":
					bIndex = 11;
					BuildingName ("CITY_BUILDING_SCHOOL", buildingName);
					BuildingManager.instance.buildingIcon.spriteName = "b.icon_univer";
					break;
				case "BeautySalon":
					bIndex = 0;
					BuildingName ("CITY_BUILDING_BEAUTYSALON", buildingName);
					BuildingManager.instance.buildingIcon.spriteName = "b.icon_visage";
					break;
				case "Cafe":
					bIndex = 1;
					BuildingName ("CITY_BUILDING_CAFE", buildingName);
					BuildingManager.instance.buildingIcon.spriteName = "b.icon_caffe";
					break;
				case "Disco":
					bIndex = 3;
					BuildingName ("CITY_BUILDING_DISCO", buildingName);
					BuildingManager.instance.buildingIcon.spriteName = "b.icon_disco";
					break;
				case "FireBrigade":
					bIndex = 4;
					BuildingName ("CITY_BUILDING_FIREBRIGADE", buildingName);
					BuildingManager.instance.buildingIcon.spriteName = "b.icon_firestation";
					break;
				case "Library":
					bIndex = 5;
					BuildingName ("CITY_BUILDING_LIBRARY", buildingName);
					BuildingManager.instance.buildingIcon.spriteName = "b.icon_library";
					break;
				case "Museum":
					bIndex = 6;
					BuildingName ("CITY_BUILDING_MUSEUM", buildingName);
					BuildingManager.instance.buildingIcon.spriteName = "b.icon_museum";
					break;
				case "Newspaper":
					bIndex = 7;
					BuildingName ("CITY_BUILDING_NEWSPAPER", buildingName);
					BuildingManager.instance.buildingIcon.spriteName = "b.icon_newspaper";
					break;
				case "Police":
					bIndex = 9;
					BuildingName("CITY_BUILDING_POLICE", buildingName);
					BuildingManager.instance.buildingIcon.spriteName = "b.icon_police";
					break;
				case "Restaurant":
					bIndex = 10;
					BuildingName ("CITY_BUILDING_RESTAURANT", buildingName);
					BuildingManager.instance.buildingIcon.spriteName = "b.icon_restaurant";
					break;
				case "Theater":
					bIndex = 12;
					BuildingName ("CITY_BUILDING_THEATER", buildingName);
					BuildingManager.instance.buildingIcon.spriteName = "b.icon_theatre";
					break;
				case "University":
					bIndex = 18;
					BuildingName ("CITY_BUILDING_UNIVERSITY", buildingName);
					BuildingManager.instance.buildingIcon.spriteName = "b.icon_univer";
					break;
				case "Circus":
					bIndex = 13;
					BuildingName ("PARK_BUILDING_CIRCUS", buildingName);
					BuildingManager.instance.buildingIcon.spriteName = "b.icon_circus";
					break;
				case "Playground":
					bIndex = 14;
					BuildingName ("PARK_BUILDING_PLAYGROUND", buildingName);
					BuildingManager.instance.buildingIcon.spriteName = "b.icon_playground";
					break;
				case "SkatePark":
					bIndex = 15;
					BuildingName ("PARK_BUILDING_SKATEPARK", buildingName);
					BuildingManager.instance.buildingIcon.spriteName = "b.icon_skatepark";
					break;
				case "Cinema":
					bIndex = 2;
					BuildingName ("CITY_BUILDING_CINEMA", buildingName);
					BuildingManager.instance.buildingIcon.spriteName = "b.icon_cinema";
					break;
			}
			
			// The same mood-then-age gate as the studio branch.
			if(open){
				if(checkIfIsHappy){
					if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].mood == PWGlobal.Mood[0]){
						if(checkIfIsChild){
							if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].isChild == 1){
								enter = false;
								BuildingManager.instance.SwitchInfoWindow(true, "child");
							}
							else{
								enter = true;
							}
						}
						else{
							enter = true;
						}
					}
					else{
						enter = false;
						BuildingManager.instance.SwitchInfoWindow(true, "mood");
					}
				}
				else{
					if(checkIfIsChild){
						if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].isChild == 1){
							enter = false;
							BuildingManager.instance.SwitchInfoWindow(true, "child");
						}
						else{
							enter = true;
						}
					}
					else{
						enter = true;
					}
				}
				
				if(enter){
					// Only the flag is written here; this path does not call SaveGame.
					DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tutBuildingsVisited[bIndex] = 1;
					//Show building interface
					BuildingManager.instance.ExitInterface(false);
				}
			}
			else{
				//Informacja o godzinach działania
				BuildingManager.instance.ExitOpenHours(false);
			}
		}
	}

	/// <summary>
	/// Publishes this building to BuildingManager: occupation type, current name (which Update
	/// compares against), both name labels, the hours text and the right-hand texture. The
	/// buildingName parameter shadows the field.
	/// </summary>
	void BuildingName(string nameKey, string buildingName){
		BuildingManager.instance.occupationBuildingType = occupType;
		BuildingManager.instance.currentBuilding = buildingName;
		BuildingManager.instance.buildingNameLabel.text = Localization.Get(nameKey);
		BuildingManager.instance.buildingOpenNameLabel.text = Localization.Get(nameKey);
		BuildingManager.instance.buildingOpenHoursLabel.text = openTimeFrom.x + ":" + ((int)openTimeFrom.y).ToString("D2") + " - " + openTimeTo.x + ":" + ((int)openTimeTo.y).ToString("D2");
		BuildingManager.instance.rightTexture.mainTexture = texture;
	}
	
	/// <summary>
	/// Compares game time of day with the opening window. When from is before to, both ends count
	/// as open. Otherwise the window wraps past midnight: with 20:00 to 02:00, 23:00 and 01:00 are
	/// open, while 12:00 and the bounds 20:00 and 02:00 themselves are closed. Equal bounds close
	/// only that exact minute.
	/// </summary>
	bool OpenHours(){
		System.TimeSpan from = new System.TimeSpan((int)openTimeFrom.x, (int)openTimeFrom.y, 0);
		System.TimeSpan to = new System.TimeSpan((int)openTimeTo.x, (int)openTimeTo.y, 0);
		System.TimeSpan now = TimeManager.instance.time.TimeOfDay;
		
		if(from < to){
			return from <= now && now <= to;
		}else{
			return !(to <= now && now <= from);
		}
	}
	
	/// <summary>
	/// Returns null if called before Start has read the parent name.
	/// </summary>
	public string GetCurrentBuildingName(){
		return buildingName;
	}
}
