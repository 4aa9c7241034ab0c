/*
 * Runs a location scene around the saved game held in DataManager.instance.gc. Start loads the
 * save, time, backpack and scene content, then starts a character-loading coroutine whose
 * completion is reported back through CharactersLoaded. From then on Update recomputes the active
 * pony's mood each frame. The gc.ponies array is the state every method here works on: ChangeStat
 * clamps stats in it, CreatePartner and CreateChild replace it with a copy one entry longer, and
 * CheckIfCanHaveChild reads it. A quit request is cancelled until a coroutine has saved the game
 * and quits again itself.
 */
using UnityEngine;
using System.Collections;

public class LocationManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts can reach this component as LocationManager.instance; a later
	/// instance in the same scene would overwrite it.
	/// </summary>
	public static LocationManager instance;
	
	/// <summary>
	/// Indexed by gc.info.farmType in LoadFarmTerrain, so its length must cover every farm type a
	/// save can hold.
	/// </summary>
	public GameObject[] farmTerrains;
	
	//debugs
	private string GAME_ID = string.Empty;
	
	private string gameId;
	/// <summary>
	/// Last result of UpdateMood, cast to int to index both PWGlobal.Mood and
	/// PWGlobal.MoodIconName.
	/// </summary>
	private PWGlobal.MoodType mood;
	
	/// <summary>
	/// Gates UpdateMood in Update, so pony data is not read for the mood before CharactersLoaded
	/// sets this.
	/// </summary>
	public bool areCharactersLoaded = false;
	private bool allowQuitting = false;
	private bool isQuitting = false;
	/// <summary>
	/// Minimum whole calendar months between marriage and the child prompt in CheckIfCanHaveChild.
	/// </summary>
	private int minMonthsToHaveChild = 1;
	
	void Awake() 
	{
		instance = this;
	}
	
	void Start() 
	{
		if(GAME_ID != string.Empty)
		{
			DataManager.gameIdToLoad = GAME_ID;
		}
		
		// With no id to load nothing below runs, so characters never load and areCharactersLoaded
		// stays false.
		if(DataManager.gameIdToLoad != null)
		{
			// LoadGame must come first because the later steps read DataManager.instance.gc, such
			// as farmType in LoadFarmTerrain and the ponies passed to LoadCharacters.
			DataManager.instance.LoadGame();
			TimeManager.instance.InitTime();
			BackpackManager.instance.LoadBackpack();

			if(Application.loadedLevelName == PWGlobal.Location["FARM"])
			{
				//load builded barn items
				BuildManager.instance.LoadBuildedItems();
				LoadFarmTerrain();
			}
			
			#region load currentActivity
			if(Application.loadedLevelName == PWGlobal.Location["PARK"] || 
				Application.loadedLevelName == PWGlobal.Location["EC"] || 
				Application.loadedLevelName == PWGlobal.Location["PONDS"] || 
				Application.loadedLevelName == PWGlobal.Location["FOREST"] || 
				Application.loadedLevelName == PWGlobal.Location["CITY"])
			{
				// Only the five listed locations set the look of their AI ponies; the farm is
				// handled by the branch above.
				AIManager.instance.SetPoniesLook();
			}
			#endregion
			
			InterfaceManager.instance.InitiateInterface();
			// Loading runs over later frames; CharactersLoaded is where this class learns it has
			// finished.
			StartCoroutine(CharactersManager.instance.LoadCharacters(DataManager.instance.gc.ponies));
		}
	}
	
	void Update()
	{
		if(areCharactersLoaded)
		{
			UpdateMood();
		}
	}
	
	/// <summary>
	/// Shows the pony portrait view, stores the loaded state and hides the loading screen; passing
	/// false stops the per-frame mood updates.
	/// </summary>
	public void CharactersLoaded(bool state)
	{
		PonyLookManager.instance.IsActive(true);
		areCharactersLoaded = state;
		LoadingManager.instance.HideLoading();
	}
	
	/// <summary>
	/// Ends the loading state, unlocks all hotkeys, shows the cursor on non-mobile platforms and
	/// runs the checks that depend on the current location.
	/// </summary>
	public void StartGame()
	{
		LoadingManager.instance.loading = false;
		
		HotKeyManager.instance.EnableAllKeys();
		if(!PWUtilities.IsMobile())
		{
			Screen.showCursor = true;;
		}
		
		if(Application.loadedLevelName != PWGlobal.Location["FARM"])
		{
			// The child prompt is never checked on the farm.
			CheckIfCanHaveChild();
		}
		
		#region mark as visited for tutorial (if necessary)
		// Each location sets one visited flag on the active pony; PONDS sets tutRocksVisited. A
		// scene outside these five sets no flag but still shows the info window.
		if(TutorialManager.instance.IsTutorialScenario())
		{
			if(Application.loadedLevelName == PWGlobal.Location["CITY"])
			{
				DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tutCityVisited = 1;
			}
			else if(Application.loadedLevelName == PWGlobal.Location["PARK"])
			{
				DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tutParkVisited = 1;
			}
			else if(Application.loadedLevelName == PWGlobal.Location["EC"])
			{
				DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tutEcVisited = 1;
			}
			else if(Application.loadedLevelName == PWGlobal.Location["PONDS"])
			{
				DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tutRocksVisited = 1;
			}
			else if(Application.loadedLevelName == PWGlobal.Location["FOREST"])
			{
				DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tutForestVisited = 1;
			}
		
			TutorialManager.instance.ShowLocationInfoWindow();
		}
		#endregion
		
		// Turns the portrait off one frame later, undoing the IsActive(true) from
		// CharactersLoaded.
		StartCoroutine(WaitAndDisablePonyPortrait());
	}
	
	/// <summary>
	/// Hides every terrain, then shows only the one at farmType; for example, farmType 2 leaves
	/// farmTerrains[2] as the single active terrain.
	/// </summary>
	private void LoadFarmTerrain()
	{
		for(int i = 0; i < farmTerrains.Length; i++)
		{
			farmTerrains[i].SetActive(false);
		}

		farmTerrains[DataManager.instance.gc.info.farmType].SetActive(true);
	}
	
	//Calling it without set ponyIndex
	public void ChangeStat(PWGlobal.StatType type, string operation, int amount)
	{
		// Same as the overload below, applied to the active pony.
		ChangeStat(DataManager.instance.gc.info.activePony, type, operation, amount );
	}
	
	/// <summary>
	/// The operation string is matched exactly against "add" or "sub"; any other string, or a type
	/// not listed, leaves every stat unchanged. Hunger, energy and look are clamped to 0..100,
	/// while beauty, knowledge, sociability and condition are clamped to 0..1000. Every "add"
	/// except sociability first rolls a linked random illness, even when amount is 0.
	/// </summary>
	public void ChangeStat(int ponyIndex, PWGlobal.StatType type, string operation, int amount)
	{
		//------------------------------------
		// Hunger
		//------------------------------------
		if(type == PWGlobal.StatType.HUNGER)
		{
			if(operation == "add")
			{
				// Adding hunger rolls two illnesses before the value changes.
				HealthManager.instance.RandomIllness(PWGlobal.IllnessType.TOOTH_ACHE);
				HealthManager.instance.RandomIllness(PWGlobal.IllnessType.STOMACH_ACHE);
				
				DataManager.instance.gc.ponies[ponyIndex].hunger += amount;
				if(DataManager.instance.gc.ponies[ponyIndex].hunger > 100)
				{
					DataManager.instance.gc.ponies[ponyIndex].hunger = 100; 
				}
			}
			else if(operation == "sub")
			{
				DataManager.instance.gc.ponies[ponyIndex].hunger -= amount;
				if(DataManager.instance.gc.ponies[ponyIndex].hunger < 0)
				{
					DataManager.instance.gc.ponies[ponyIndex].hunger = 0; 
				}
			}
		}
		//------------------------------------
		// Energy
		//------------------------------------
		else if(type == PWGlobal.StatType.ENERGY)
		{
			if(operation == "add")
			{
				HealthManager.instance.RandomIllness(PWGlobal.IllnessType.HEADACHE);
				
				DataManager.instance.gc.ponies[ponyIndex].energy += amount;
				// Wake-up needs the sum to pass 100: energy 95 plus 5 gives exactly 100 with no
				// wake-up, but 95 plus 6 gives 101, which is clamped to 100 and wakes the pony if
				// it is sleeping and active.
				if(DataManager.instance.gc.ponies[ponyIndex].energy > 100)
				{
					DataManager.instance.gc.ponies[ponyIndex].energy = 100; 
					if(DataManager.instance.gc.ponies[ponyIndex].sleeping == 1 && DataManager.instance.gc.info.activePony == ponyIndex)
					{
						//wake up!
						ActionsManager.instance.WakeUp();
					}
				}
			}
			else if(operation == "sub")
			{
				DataManager.instance.gc.ponies[ponyIndex].energy -= amount;
				if(DataManager.instance.gc.ponies[ponyIndex].energy < 0)
				{
					DataManager.instance.gc.ponies[ponyIndex].energy = 0; 
				}
			}
		}
		//------------------------------------
		// Look
		//------------------------------------
		else if(type == PWGlobal.StatType.LOOK)
		{
			if(operation == "add")
			{
				HealthManager.instance.RandomIllness(PWGlobal.IllnessType.HAIR_LOSS);
				
				DataManager.instance.gc.ponies[ponyIndex].look += amount;
				if(DataManager.instance.gc.ponies[ponyIndex].look > 100)
				{
					DataManager.instance.gc.ponies[ponyIndex].look = 100; 
					// The shower only ends when look overflows 100, and only for the active pony.
					if(DataManager.instance.gc.ponies[ponyIndex].takingShower == 1 && DataManager.instance.gc.info.activePony == ponyIndex)
					{
						//change the asset and the accessory
						ActionsManager.instance.EndShower();
					}
				}
			}
			else if(operation == "sub")
			{
				DataManager.instance.gc.ponies[ponyIndex].look -= amount;
				if(DataManager.instance.gc.ponies[ponyIndex].look < 0)
				{
					DataManager.instance.gc.ponies[ponyIndex].look = 0; 
				}
			}
		}
		//------------------------------------
		// Beauty
		//------------------------------------
		else if(type == PWGlobal.StatType.BEAUTY)
		{
			if(operation == "add")
			{
				HealthManager.instance.RandomIllness(PWGlobal.IllnessType.ALLERGY);
				
				DataManager.instance.gc.ponies[ponyIndex].beauty += amount;
				// For example, beauty 990 plus 20 gives 1010, which is stored as 1000.
				if(DataManager.instance.gc.ponies[ponyIndex].beauty > 1000)
				{
					DataManager.instance.gc.ponies[ponyIndex].beauty = 1000; 
				}
			}
			else if(operation == "sub")
			{
				DataManager.instance.gc.ponies[ponyIndex].beauty -= amount;
				// For example, 30 minus 50 gives -20, which is stored as 0.
				if(DataManager.instance.gc.ponies[ponyIndex].beauty < 0)
				{
					DataManager.instance.gc.ponies[ponyIndex].beauty = 0; 
				}
			}
		}
		//------------------------------------
		// Knowledge
		//------------------------------------
		else if(type == PWGlobal.StatType.KNOWLEDGE)
		{
			if(operation == "add")
			{
				HealthManager.instance.RandomIllness(PWGlobal.IllnessType.HEADACHE);
				
				DataManager.instance.gc.ponies[ponyIndex].knowledge += amount;
				if(DataManager.instance.gc.ponies[ponyIndex].knowledge > 1000)
				{
					DataManager.instance.gc.ponies[ponyIndex].knowledge = 1000; 
				}
			}
			else if(operation == "sub")
			{
				DataManager.instance.gc.ponies[ponyIndex].knowledge -= amount;
				if(DataManager.instance.gc.ponies[ponyIndex].knowledge < 0)
				{
					DataManager.instance.gc.ponies[ponyIndex].knowledge = 0; 
				}
			}
		}
		//------------------------------------
		// Sociability
		//------------------------------------
		else if(type == PWGlobal.StatType.SOCIABILITY)
		{
			if(operation == "add")
			{
				DataManager.instance.gc.ponies[ponyIndex].sociability += amount;
				if(DataManager.instance.gc.ponies[ponyIndex].sociability > 1000)
				{
					DataManager.instance.gc.ponies[ponyIndex].sociability = 1000; 
				}
			}
			else if(operation == "sub")
			{
				DataManager.instance.gc.ponies[ponyIndex].sociability -= amount;
				if(DataManager.instance.gc.ponies[ponyIndex].sociability < 0)
				{
					DataManager.instance.gc.ponies[ponyIndex].sociability = 0; 
				}
			}
		}
		//------------------------------------
		// Condition
		//------------------------------------
		else if(type == PWGlobal.StatType.CONDITION)
		{
			if(operation == "add")
			{
				HealthManager.instance.RandomIllness(PWGlobal.IllnessType.CUT);
				
				DataManager.instance.gc.ponies[ponyIndex].condition += amount;
				if(DataManager.instance.gc.ponies[ponyIndex].condition > 1000)
				{
					DataManager.instance.gc.ponies[ponyIndex].condition = 1000; 
				}
			}
			else if(operation == "sub")
			{
				DataManager.instance.gc.ponies[ponyIndex].condition -= amount;
				if(DataManager.instance.gc.ponies[ponyIndex].condition < 0)
				{
					DataManager.instance.gc.ponies[ponyIndex].condition = 0; 
				}
			}
		}
	}
	
	/// <summary>
	/// The first four branches all require a health of "HEALTH_HEALTHLY", so any other health value
	/// always ends as ILL. A healthy pony with two or more of hunger, energy and look at zero
	/// matches none of them and falls through to UNHAPPY; for example, hunger 0, energy 0, look 50
	/// gives UNHAPPY, not HUNGRY.
	/// </summary>
	private void UpdateMood()
	{
		//happy
		if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].hunger != 0 && DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].energy != 0 && DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].look != 0 && DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].health == "HEALTH_HEALTHLY")
		{
			mood = PWGlobal.MoodType.HAPPY;
		}
		//hungry
		else if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].hunger == 0 && DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].energy != 0 && DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].look != 0 && DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].health == "HEALTH_HEALTHLY")
		{
			mood = PWGlobal.MoodType.HUNGRY;
		}
		//tired
		else if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].hunger != 0 && DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].energy == 0 && DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].look != 0 && DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].health == "HEALTH_HEALTHLY")
		{
			mood = PWGlobal.MoodType.TIRED;
		}
		//dirty
		else if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].hunger != 0 && DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].energy != 0 && DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].look == 0 && DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].health == "HEALTH_HEALTHLY")
		{
			mood = PWGlobal.MoodType.DIRTY;
		}
		//ill
		else if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].health != "HEALTH_HEALTHLY")
		{
			mood = PWGlobal.MoodType.ILL;
		}
		//unhapy
		else
		{
			mood = PWGlobal.MoodType.UNHAPPY;
		}
		
		// Writes the mood text into the save and swaps the HUD icon, so both arrays must follow
		// the order of MoodType.
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].mood = PWGlobal.Mood[(int)mood];
		InterfaceManager.instance.moodIcon.spriteName = PWGlobal.MoodIconName[(int)mood];
	}
	
	/// <summary>
	/// Builds a married pony from the AI pony's name, traits and looks, appends it to gc.ponies and
	/// marks the active pony as married at the same game time.
	/// </summary>
	public void CreatePartner(PonyAI ponyAI)
	{
		Pony newPartner = new Pony();
		
		newPartner.name = Localization.Get(ponyAI.name);
		newPartner.sex = ponyAI.sex;
		newPartner.age = ponyAI.age;
		
		newPartner.aspirations = ponyAI.aspirations;
		newPartner.occupation = ponyAI.occupation;
		newPartner.occupationsArray.Add(ponyAI.occupation); //force the add because it uses the same occupation
		
		newPartner.maritalStatus = "MS_MARRIED";
		
		newPartner.fur = ponyAI.fur;
		newPartner.hair = ponyAI.hair;
		newPartner.tail = ponyAI.tail;
		newPartner.blanket = ponyAI.blanket;
		newPartner.cilia = ponyAI.cilia;
		newPartner.glasses = ponyAI.glasses;
		newPartner.tattoo = ponyAI.tattoo;
		newPartner.eyes = ponyAI.eyes;
		
		newPartner.furColor = ponyAI.furColor;
		newPartner.hairColor = ponyAI.hairColor;
		newPartner.tailColor = ponyAI.tailColor;
		newPartner.glassesColor = ponyAI.glassesColor;
		
		newPartner.customizedPonyLook = ponyAI.customizedPonyLook;
		
		newPartner.position = Vector3.zero;
		newPartner.rotation = Vector3.zero;
		newPartner.scale = Vector3.one;
		
		newPartner.marriedSince = TimeManager.instance.time;
		
		// The existing entries keep their indices, so gc.info.activePony still points to the same
		// pony after the swap.
		Pony[] oldPonies = DataManager.instance.gc.ponies;
		//get bigger
		Pony[] newPonies = new Pony[oldPonies.Length + 1];
		//copy back
		for (var i = 0; i < oldPonies.Length; i++)
		{
			newPonies[i] = oldPonies[i];
		}
		
		//add the new one
		newPonies[newPonies.Length - 1] = newPartner;
	
		//save it in the storage
		DataManager.instance.gc.ponies = newPonies;
		
		//do something about the active pony that is now married
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].maritalStatus = "MS_MARRIED";
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].marriedSince = TimeManager.instance.time;
		
		DialogManager.instance.CleanAfterCreatePartner();
	}
	
	/// <summary>
	/// Builds a child pony from random picks between the two parents, appends it to gc.ponies and
	/// opens the congratulations screen.
	/// </summary>
	public void CreateChild(Pony[] parents, string childName, int childSex)
	{
		//gererate an instance of Pony
		Pony newChild = new Pony();
		
		//get a random between 0 and 1 to choose one of the parent to take a characteristic from
		int whichParent = Random.Range(0,2);
		
		newChild.isChild			= 1;
		
		newChild.name 				= childName;
		newChild.sex				= childSex;
		newChild.age 				= 1;
		
		// Random.Range with int arguments excludes the maximum, so each pick is 0 or 1; parents
		// must therefore hold at least two ponies.
		newChild.aspirations 		= parents[Random.Range(0,2)].aspirations;
		newChild.occupation			= parents[Random.Range(0,2)].occupation;
		newChild.maritalStatus		= "MS_SINGLE";
		
		//set the ponyLook based on the randoms
		if(childSex == 0)
		{
			newChild.fur 				= 0;
			newChild.cilia				= 0;
		}
		else
		{
			newChild.cilia				= -1;
		}
		newChild.hair 				= parents[Random.Range(0,2)].hair;
		newChild.tail				= parents[Random.Range(0,2)].tail;
		newChild.blanket			= -1;
		newChild.glasses			= -1;
		newChild.tattoo		 		= -1;
		newChild.eyes				= parents[Random.Range(0,2)].eyes;
		
		newChild.furColor 			= parents[Random.Range(0,2)].furColor;
		newChild.hairColor			= parents[Random.Range(0,2)].hairColor;
		newChild.tailColor			= parents[Random.Range(0,2)].tailColor;
		newChild.glassesColor		= parents[whichParent].glassesColor;
		
		// Computed only after all look fields above are set, because it is built from newChild.
		newChild.customizedPonyLook			= PWUtilities.CreateCustomizedPonyLook(newChild);
		
		//set the 3D pos, rot and scale
		newChild.position			= Vector3.zero;
		newChild.rotation			= Vector3.zero;
		newChild.scale				= new Vector3(0.5f, 0.5f, 0.5f);
		
		newChild.wasChild = 1;
		newChild.birthday = TimeManager.instance.time;
		
		//when are she/he becoming an adult?
		newChild.startAge = 1;
		
		Pony[] oldPonies = DataManager.instance.gc.ponies;
		//get bigger
		Pony[] newPonies = new Pony[oldPonies.Length + 1];
		//copy back
		for (var i = 0; i < oldPonies.Length; i++)
		{
			newPonies[i] = oldPonies[i];
			// The children count grows on every pony already in the array, not only on the ponies
			// passed in parents.
			newPonies[i].children++; //add a child to the parents
		}
		
		//add the new one
		newPonies[newPonies.Length - 1] = newChild;
	
		//save it in the storage
		DataManager.instance.gc.ponies = newPonies;
		
		//:)
		CongratulationsManager.instance.Load();
	}
	
	/// <summary>
	/// The first quit request starts the save coroutine and is cancelled. When the coroutine calls
	/// Application.Quit, this runs again: isQuitting is now true, so no second coroutine starts,
	/// and allowQuitting is true, so the quit goes ahead.
	/// </summary>
	void OnApplicationQuit()
	{
		if(!isQuitting)
		{
			StartCoroutine(WaitSaveAndQuit());
			isQuitting = true;
		}
		
		if(!allowQuitting)
		{
			Application.CancelQuit();
		}
	}
	
	IEnumerator WaitSaveAndQuit()
	{
		// Waits one frame end before saving, so saving happens outside the quit callback.
		yield return new WaitForEndOfFrame();
		
		//destroy the current model
		if(Application.loadedLevelName == PWGlobal.Location["FARM"])
		{
			// On the farm, the current build model is destroyed before the built items are saved.
			BuildManager.instance.DestroyCurrentGo();
			BuildManager.instance.SaveBuildedItems();
		}
		
		PauseManager.instance.SaveGame();
		allowQuitting = true;
		Application.Quit();
	}
	
	/// <summary>
	/// Regaining focus hides the portrait view one frame later; losing focus turns it back on.
	/// </summary>
	void OnApplicationFocus(bool focusStatus) 
	{
		if(focusStatus)
			StartCoroutine(WaitAndDisablePonyPortrait());
		else
			PonyLookManager.instance.IsActive(true);
	}
	
	public IEnumerator WaitAndDisablePonyPortrait()
	{
		yield return new WaitForEndOfFrame();
		PonyLookManager.instance.IsActive(false);
	}
	
	public void CheckIfCanHaveChild()
	{
		bool show = false;
		
		//check if it has a child already
		if(DataManager.instance.gc.ponies.Length == 2 && DataManager.instance.gc.ponies[0].maritalStatus == "MS_MARRIED" && DataManager.instance.gc.ponies[0].children == 0)
		{
			// Counts calendar months, not elapsed days: married in month 11 of year Y and now
			// month 1 of year Y+1 gives (12(Y+1)+1) - (12Y+11) = 2.
			int months = (TimeManager.instance.time.Year * 12 + TimeManager.instance.time.Month) - (DataManager.instance.gc.ponies[0].marriedSince.Year * 12 + DataManager.instance.gc.ponies[0].marriedSince.Month);
			if(months >= minMonthsToHaveChild)
			{
				//chklenge the stats
				if(CheckStatsForChild(DataManager.instance.gc.ponies[0]) && CheckStatsForChild(DataManager.instance.gc.ponies[1]))
				{
					show = true;
				}
			}
		}
		
		if(show)
		{
			CongratulationsManager.instance.Show("child");
		}
	}
	
	/// <summary>
	/// Returns true when the pony meets the goal of its aspiration; any aspiration not listed
	/// returns false.
	/// </summary>
	public bool CheckStatsForChild(Pony p)
	{
		bool ok = false;
		
		switch (p.aspirations)
		{
			case "ASPIRATION_KNOWLEDGE":
			if(p.knowledge >= 700 && p.moneyPerHour >= 80)
				{
					ok = true;
				}
				break;
			case "ASPIRATION_RELATIONS":
				if(p.sociability >= 700 && p.moneyPerHour >= 80)
				{
					ok = true;
				}
				break;
			case "ASPIRATION_FAMILY":
				if(p.beauty >= 600 && p.moneyPerHour >= 80)
				{
					ok = true;
				}
				break;
			case "ASPIRATION_MONEY":
				// This goal checks the shared money in gc.info, not a value stored on the pony.
				if(DataManager.instance.gc.info.money >= 100000 && p.moneyPerHour >= 100)
				{
					ok = true;
				}
				break;
			case "ASPIRATION_SPORTSCHAMPION":
				if(p.condition >= 600 && p.moneyPerHour >= 80)
				{
					ok = true;
				}
				break;
			case "ASPIRATION_FREEDOM":
				if(p.beauty >= 700 && p.sociability >= 700)
				{
					ok = true;
				}
				break;
		}
		
		return ok;
	}
}
