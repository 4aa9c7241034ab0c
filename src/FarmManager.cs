using UnityEngine;

public class FarmManager : MonoBehaviour {
	// This class is responsible for the farm zone
	
	public static FarmManager instance;
	public GameObject[] farmTerrains;
	
	private string gameId;

	/// <summary>
	/// While this is non-empty, Start always loads this fixed id, overriding whatever the load menu
	/// set.
	/// </summary>
	private string GAME_ID = string.Empty;

	void Awake() {
		// Assing the class to a var for being able to acces without using GameObject.Find
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		// Check if there is a game to load, we are calling this scenario from the load / continue menu
		if (this.GAME_ID != string.Empty) {
			DataManager.gameIdToLoad = this.GAME_ID;
		}
		// With no id to load, none of the scene setup below runs.
		if (DataManager.gameIdToLoad != null) {
			// Load the game
			DataManager.instance.LoadGame();
			// Build/Destroy game objects setted by the player
			BuildManager.instance.LoadBuildedItems();
			
			// Load the farm terrain (for choosing the terrain)
			this.LoadFarmTerrain();
			
			// This branch runs only if FarmManager is used in the park scene.
			if (Application.loadedLevelName == PWGlobal.Location["PARK"]) {
				AIManager.instance.SetPoniesLook();
			}
			InterfaceManager.instance.InitiateInterface();
			
			// Characters load as a coroutine; CharactersLoaded is expected to be called when they
			// finish, to hide the loading screen.
			StartCoroutine(CharactersManager.instance.LoadCharacters(DataManager.instance.gc.ponies));
		}
	}

	// Update is called once per frame
	void Update () {
	}
	
	public void CharactersLoaded(bool state) {
		// All the characters are loaded as GameObjects the loading scene will be deactivated
		LoadingManager.instance.HideLoading();
	}
	
	public void StartGame() {
		// THE SCENE IS COMPLETELY LOADED
		LoadingManager.instance.loading = false;
		
		if (!PWUtilities.IsMobile()) {
			Screen.showCursor = true;
		}
	}
	
	private void LoadFarmTerrain() {
		for (int i = 0; i < this.farmTerrains.Length; i++) {
			this.farmTerrains[i].SetActive(false);
		}
		// farmType must be a valid index into farmTerrains; all others are turned off first so
		// only one terrain is active.
		this.farmTerrains[DataManager.instance.gc.info.farmType].SetActive(true);
	}
}
