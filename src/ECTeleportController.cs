/*
 * Sends the player from a trigger into a minigame scene. The pony is stopped, and in the tutorial
 * scenario info window 15 may be shown first, with TutorialManager calling EnterMinigame
 * afterwards. EnterMinigame checks hours, mood and age. It then either saves and fades out toward
 * levelNameToLoad, or asks BuildingManager for a refusal or opening-hours window.
 */
using UnityEngine;

public class ECTeleportController : MonoBehaviour {
	public string minigameName;
	public string levelNameToLoad;
	public Transform spawnPoint;
	//godziny działania
	public Vector2 openTimeFrom;
	public Vector2 openTimeTo;
	
	/// <summary>
	/// When false, OpenHours reports open at any time.
	/// </summary>
	public bool checkIfOpen;
	public bool checkIfIsHappy;
	public bool checkIfIsChild;
	
	private bool open;
	private bool enter;

	void Start () {
	
	}

	void Update () {
	
	}
	
	/// <summary>
	/// Kept so EnterMinigame, possibly called later by the tutorial, can hand the player object to
	/// BuildingManager.
	/// </summary>
	Collider other;
	
	void OnTriggerEnter(Collider enteringCollider) {
		other = enteringCollider;
		if (other.tag == "Player") {
			other.GetComponent<PonyMovementController> ().StopMove ();
			
			if (TutorialManager.instance.IsTutorialScenario() && TutorialManager.instance.CanShowInfoWindow(15) && !TutorialManager.instance.tutorial) {
				// Activation of information window about entrance to the building's scene
				TutorialManager.instance.SetEcTeleportController(this);
				TutorialManager.instance.ShowInfoWindow(15);
			} else {
				EnterMinigame();
			}
		}
	}

	public void EnterMinigame(){
		enter = false;
		
		open = OpenHours();
		
		// Set on every path, whether the pony gets in or not.
		BuildingManager.instance.inBuilding = true;
		BuildingManager.instance.player = other.gameObject;
		if(open){
			if(checkIfIsHappy){
				// Mood is tested before age, as in the building teleport, so an unhappy child gets
				// the mood window.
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
				// Saves before the scene change; no tutorial visited flag is written here.
				DataManager.instance.SaveGame();
				LoadingManager.instance.levelToLoad = levelNameToLoad;
				SceneFadeInOut.instance.FadeToBlack("ShowLoadingFarm");
			}
		}
		else{
			//Informacja o godzinach działania
			BuildingManager.instance.buildingOpenNameLabel.text = Localization.Get("DESCRIPTION_MINIGAME_" + minigameName.ToUpper());
			BuildingManager.instance.buildingOpenHoursLabel.text = openTimeFrom.x + ":" + ((int)openTimeFrom.y).ToString("D2") + " - " + openTimeTo.x + ":" + ((int)openTimeTo.y).ToString("D2");
			BuildingManager.instance.ExitOpenHours(false);
		}
	}
	
	/// <summary>
	/// With checkIfOpen set, this is the same window test as the building teleport: inclusive when
	/// from is before to, otherwise wrapping midnight with both bounds closed.
	/// </summary>
	bool OpenHours(){
		if(checkIfOpen){
			System.TimeSpan from = new System.TimeSpan((int)openTimeFrom.x, (int)openTimeFrom.y, 0);
			System.TimeSpan to = new System.TimeSpan((int)openTimeTo.x, (int)openTimeTo.y, 0);
			System.TimeSpan now = TimeManager.instance.time.TimeOfDay;
		
			if(from < to){
				return from <= now && now <= to;
			}else{
				return !(to <= now && now <= from);
			}
		}
		else{
			return true;
		}
	}
}
