/*
 * Drives a pony's use of a shower, a bed and a plant. Each Show...Interface call stores the pony's
 * controller in pmc and the used object in actionObject, and the Start, End, WakeUp, Hide or
 * PickUp call that follows works on those stored references. Starting a shower or sleep saves
 * flags and the building id into the active pony's data, counts the pony into the building, points
 * both camera components at the building and changes game speed; the matching end call reverses
 * each step. PonySwitched rebuilds the stored references from that saved data when another pony
 * becomes active.
 */
using UnityEngine;

public class ActionsManager : MonoBehaviour {
	
	public static ActionsManager instance;
	
	public GameObject sleepStart;
	public GameObject wakeUp;
	public GameObject showerStart;
	public GameObject shower;
	
	public GameObject pickupPlant;
	
	/// <summary>
	/// Set by the Show...Interface methods and cleared to null when an action ends; the Start, End
	/// and PickUp methods need it to be set.
	/// </summary>
	private PonyMovementController pmc;
	/// <summary>
	/// The building or plant in use. It stays set after the Hide...Interface methods, which clear
	/// only pmc.
	/// </summary>
	private GameObject actionObject;
	public CameraFollow cameraFollow;
	public CameraController cameraController;

	void Awake () {
		instance = this;
	}
	
	void Start () {
		
	}
	
	
	void Update () {
		
	}

	#region SHOWER

	public void ShowShowerInterface(PonyMovementController pony, GameObject usedObject){
		pmc = pony;
		actionObject = usedObject;
		showerStart.SetActive(true);
	}

	public void HideShowerInterface(){
		showerStart.SetActive(false);
		pmc.EndActionObject();
		pmc = null;
	}
	
	public void StartShower(){
		showerStart.SetActive(false);
		shower.SetActive(true);
		// The exit pose is saved in the pony's data rather than in fields here, so EndShower can
		// still restore it after PonySwitched has rebuilt pmc and actionObject.
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].showerExitPosition = pmc.transform.localPosition;
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].showerExitRotation = pmc.transform.localEulerAngles;
		
		// Moves the pony onto the shower's horizontal position while keeping its own height, and
		// turns off its collider until EndShower.
		pmc.transform.localPosition = new Vector3(actionObject.transform.position.x, pmc.transform.localPosition.y, actionObject.transform.position.z);
		pmc.transform.localEulerAngles = actionObject.transform.localEulerAngles;
		pmc.collider.enabled = false;
		
		actionObject.transform.FindChild("Water").gameObject.SetActive(true);
		
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].takingShower = 1;
		// The building id, not the object, is saved so that PonySwitched can find the building
		// again through BuildManager.
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].showerBuildingId = actionObject.GetComponent<BuildedItemData>().id;
		actionObject.GetComponent<BuildedItemData>().poniesInside++;
		
		cameraFollow.targetTransform = actionObject.transform;
		cameraController.target = actionObject;

		// Undone by TimeManager.PrevGameSpeed in EndShower, WakeUp or PonySwitched.
		TimeManager.instance.ChangeGameSpeedParam(4, true);
	}
	
	public void EndShower(){
		// Reverses StartShower step by step: speed, flag, occupant count, water, pose, collider
		// and camera.
		TimeManager.instance.PrevGameSpeed();
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].takingShower = 0;
		actionObject.GetComponent<BuildedItemData>().poniesInside--;
		
		shower.SetActive(false);
		actionObject.transform.FindChild("Water").gameObject.SetActive(false);
		
		pmc.transform.localPosition = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].showerExitPosition;
		pmc.transform.localEulerAngles = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].showerExitRotation;
		pmc.collider.enabled = true;
		
		cameraFollow.targetTransform = pmc.transform;
		cameraController.target = pmc.gameObject;
		
		pmc.EndActionObject();
		pmc = null;
		actionObject = null;
	}

	#endregion

	#region SLEEP

	public void ShowSleepInterface(PonyMovementController pony, GameObject usedObject){
		pmc = pony;
		actionObject = usedObject;
		sleepStart.SetActive(true);
	}
	
	public void HideSleepInterface(){
		sleepStart.SetActive(false);
		pmc.EndActionObject();
		pmc = null;
	}
	
	public void StartSleeping(){
		sleepStart.SetActive(false);
		wakeUp.SetActive(true);
		
		// The pony object is deactivated next, so its audio listener is switched off and the main
		// camera's is switched on, keeping one listener active in the scene.
		pmc.gameObject.GetComponent<AudioListener>().enabled = false;
		Camera.main.GetComponent<AudioListener>().enabled = true;
		
		pmc.gameObject.SetActive(false);
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].sleeping = 1;
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].sleepingBuildingId = actionObject.GetComponent<BuildedItemData>().id;
		actionObject.GetComponent<BuildedItemData>().poniesInside++;
		
		cameraFollow.targetTransform = actionObject.transform;
		cameraController.target = actionObject;

		TimeManager.instance.ChangeGameSpeedParam(4, true);
	}
	
	public void WakeUp(){
		// Undoes StartSleeping. The pony is reactivated before its own listener is turned back on.
		TimeManager.instance.PrevGameSpeed();
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].sleeping = 0;
		actionObject.GetComponent<BuildedItemData>().poniesInside--;
		
		wakeUp.SetActive(false);
		Camera.main.GetComponent<AudioListener>().enabled = false;
		pmc.gameObject.SetActive(true);
		pmc.gameObject.GetComponent<AudioListener>().enabled = true;
		
		cameraFollow.targetTransform = pmc.transform;
		cameraController.target = pmc.gameObject;
		
		pmc.EndActionObject();
		pmc = null;
		actionObject = null;
	}

	#endregion

	public void PonySwitched(){
		// Runs for the newly active pony. If it is sleeping or showering, the stored references,
		// camera and in-action window are rebuilt from its saved building id; otherwise every
		// action window is hidden and the previous game speed is restored.
		if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].sleeping == 1){
			pmc = CharactersManager.instance.characters[DataManager.instance.gc.info.activePony].GetComponent<PonyMovementController>();
			actionObject = BuildManager.instance.FindBuildedObject(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].sleepingBuildingId);
			cameraFollow.targetTransform = actionObject.transform;
			cameraController.target = actionObject;
			wakeUp.SetActive(true);			
			pmc.gameObject.GetComponent<AudioListener>().enabled = false;
			Camera.main.GetComponent<AudioListener>().enabled = true;
			TimeManager.instance.ChangeGameSpeedParam(4, false);
		}else if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].takingShower == 1){
			pmc = CharactersManager.instance.characters[DataManager.instance.gc.info.activePony].GetComponent<PonyMovementController>();
			actionObject = BuildManager.instance.FindBuildedObject(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].showerBuildingId);
			cameraFollow.targetTransform = actionObject.transform;
			cameraController.target = actionObject;
			shower.SetActive(true);
			pmc.collider.enabled = false;
			// A showering pony stays visible, so its own audio listener stays on, unlike in the
			// sleeping case.
			pmc.gameObject.GetComponent<AudioListener>().enabled = true;
			Camera.main.GetComponent<AudioListener>().enabled = false;
			TimeManager.instance.ChangeGameSpeedParam(4, false);

		}else{
			wakeUp.SetActive(false);
			sleepStart.SetActive(false);
			shower.SetActive(false);
			showerStart.SetActive(false);
			Camera.main.GetComponent<AudioListener>().enabled = false;
			TimeManager.instance.PrevGameSpeed();
		}
	}

	#region PICK UP PLANT

	public void ShowPickUpPlantInterface(PonyMovementController pony, GameObject usedObject){
		pmc = pony;
		actionObject = usedObject;
		pickupPlant.SetActive(true);
	}

	public void PickUpPlant(){
		
		PlantGrowController plantGrowController = actionObject.GetComponent<PlantGrowController>();
		// The amount is read before the plant's own PickUpPlant runs. This value is what the
		// message reports and what the backpack receives.
		int amount = plantGrowController.GetAmount();
		plantGrowController.PickUpPlant();
		
		// Only tomatoes picked during the tutorial scenario add to the pony's tutorial counter.
		if(TutorialManager.instance.IsTutorialScenario() && plantGrowController.plantType == PWGlobal.PlantType.TOMATO){
			DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tutPickedUpTomatoesAmount += amount;
		}
		
		InterfaceManager.instance.ShowMessage(Localization.Get("MSG_PICKEDUP") + amount + " x " + Localization.Get("ITEM_" + plantGrowController.plantType));
		// The plant type's enum value is used directly as the backpack item id.
		BackpackManager.instance.AddItem((int)plantGrowController.plantType,amount);
		HidePickUpPlantInterface();
	}

	public void HidePickUpPlantInterface(){
		pickupPlant.SetActive(false);
		pmc.EndActionObject();
		pmc = null;
	}
	#endregion
}
