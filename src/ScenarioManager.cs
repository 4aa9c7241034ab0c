/*
 * Tracks progress in the current game scenario, shows it in a window, and opens a summary when it
 * reaches 100. Update recomputes a percentage every frame from flags and counters on the saved
 * ponies and writes it into the game info. Init later reads that value to fill the label, slider
 * and task checkboxes. ToogleScenario and TweenScaleFinished pair up around the window's scale
 * tween. Once the summary has been shown and closed, scenarioSummaryWindow is 1, which pins
 * progress at 100 and ticks every task.
 */
using UnityEngine;

public class ScenarioManager : MonoBehaviour {

	public static ScenarioManager instance;
	/// <summary>
	/// True while the scenario window is open; it is flipped only when the window's tween finishes.
	/// </summary>
	public bool scenario;
	
	/// <summary>
	/// Stops the summary from being opened again on every frame while it is already showing.
	/// </summary>
	public bool scenarioSummary;

	public UIPanel panel;
	public UIPanel scenarioSummaryPanel;
	
	public UILabel scenarioSummaryScenarioTypeLabel;
	
	public UILabel scenarioTypeLabel;
	public UISlider scenarioProgressSlider;
	public UILabel scenarioDescriptionLabel;
	
	public UIToggle[] scenarioTasks;

	private TweenScale ts;
	private TweenScale tsScenarioSummary;
	/// <summary>
	/// Set while a tween runs, so toggles are ignored until TweenScaleFinished clears it.
	/// </summary>
	private bool tween;
	
	private int scenarioProgress;
	
	/// <summary>
	/// Indexed by scenarioType, so types 0 to 5 map to these names, which also form the
	/// localization keys.
	/// </summary>
	private string[] scenarios = new string[] {"TUTORIAL", "SINGLE", "COUPLE", "CHAMPION", "MILLIONAIRE", "FREEPLAY"};
	
	//scenario single
	private int singleFriendsGoal = 10;
	
	//scenario millionaires
	private int millionaireMoneyGoal = 500000;
	/// <summary>
	/// The money and spending checks use &gt;, so holding exactly 500000 or spending exactly 50000
	/// does not yet count.
	/// </summary>
	private int millionaireMoneySpendOnFarm = 50000;
	
	
	// Use this for initialization
	void Awake () 
	{
		instance = this;
		scenario = false;
		ts = panel.gameObject.GetComponent<TweenScale>();
		
		tsScenarioSummary = scenarioSummaryPanel.gameObject.GetComponent<TweenScale>();
	}
	
	// Use this for initialization
	void Start () 
	{
		 
	}
	
	// Update is called once per frame
	void Update () 
	{
		// After the summary has been closed, progress is frozen at full and no criteria are
		// checked.
		if(DataManager.instance.gc.info.scenarioSummaryWindow == 1)
		{
			scenarioProgress = 100;
			DataManager.instance.gc.info.scenarioProgress = scenarioProgress;
			return;
		}
		
		if(DataManager.instance.gc.info.scenarioType == 0) //tutorial
		{
			// Tutorial weights are 16+16+16+20+16+16, which add up to 100. Progress reaches 100
			// only when all six goals are met; five goals without the buildings give 80.
			scenarioProgress = 0;
			
			//farm details
			if(DataManager.instance.gc.ponies[0].tutBuildedStable == 1 && DataManager.instance.gc.ponies[0].tutBuildedComposter == 1 &&	DataManager.instance.gc.ponies[0].tutBuildedWell == 1 &&	DataManager.instance.gc.ponies[0].tutBuildedShower == 1 && DataManager.instance.gc.ponies[0].tutBuildedTomatoesGrowing == 1)
			{
				scenarioProgress += 16;
			}
			
			//picked up 15 tomatoes
			if(DataManager.instance.gc.ponies[0].tutPickedUpTomatoesAmount >= 15)
			{
				scenarioProgress += 16;
			}
			
			//visited everything
			if(DataManager.instance.gc.ponies[0].tutCityVisited == 1 && DataManager.instance.gc.ponies[0].tutParkVisited == 1 && DataManager.instance.gc.ponies[0].tutEcVisited == 1 && DataManager.instance.gc.ponies[0].tutRocksVisited == 1 && DataManager.instance.gc.ponies[0].tutForestVisited == 1)
			{
				scenarioProgress += 16;
			}
			
			//visited buildings
			int count = 0;
			for(int i=0; i<DataManager.instance.gc.ponies[0].tutBuildingsVisited.Length; i++)
			{
				count += DataManager.instance.gc.ponies[0].tutBuildingsVisited[i];
			}
			
			// Each entry adds to the count, so entries [1,1,0] give 2 of 3 and earn no points. An
			// empty array counts as complete.
			if(count == DataManager.instance.gc.ponies[0].tutBuildingsVisited.Length)
			{
				scenarioProgress += 20;
			}
			
			//play in ec
			if(DataManager.instance.gc.ponies[0].tutMemoryPlayed == 1 && DataManager.instance.gc.ponies[0].tutPuzzlePlayed == 1 && DataManager.instance.gc.ponies[0].tutMazePlayed == 1 && DataManager.instance.gc.ponies[0].tutRunnerPlayed == 1 && DataManager.instance.gc.ponies[0].tutJewelsPlayed == 1)
			{
				scenarioProgress += 16;
			}
			
			//work and training
			if(DataManager.instance.gc.ponies[0].jobPony != "None" && DataManager.instance.gc.ponies[0].workingTime >= 30)
			{
				scenarioProgress += 16;
			}
			
			DataManager.instance.gc.info.scenarioProgress = scenarioProgress;
		}
		else if(DataManager.instance.gc.info.scenarioType == 1) //single
		{
			// Single weights are five goals of 16 plus 20 for the grown child, which total 100.
			scenarioProgress = 0;
			
			//10 friends
			if(DataManager.instance.gc.ponies[0].friends >= singleFriendsGoal)
			{
				scenarioProgress += 16;
			}
			
			//found friend
			if(DataManager.instance.gc.ponies[0].foundFriend == 1)
			{
				scenarioProgress += 16;
			}
			
			//found belowed
			if(DataManager.instance.gc.ponies[0].foundBeloved == 1)
			{
				scenarioProgress += 16;
			}
			
			//marry
			if(DataManager.instance.gc.ponies[0].maritalStatus == "MS_MARRIED")
			{
				scenarioProgress += 16;
			}
			
			//child
			if(DataManager.instance.gc.ponies[0].children > 0)
			{
				scenarioProgress += 16;
			}
			
			//grawn up child
			if(DataManager.instance.gc.ponies.Length == 3 &&  DataManager.instance.gc.ponies[2].isChild == 0)
			{
				// The grown child is read from the third pony slot, so this holds only when
				// exactly three ponies exist and that one is no longer a child.
				scenarioProgress += 20;
			}
			
			DataManager.instance.gc.info.scenarioProgress = scenarioProgress;
		}
		else if(DataManager.instance.gc.info.scenarioType == 2) //family
		{
			// Family weights are 33, 33 and 34, so the three goals total exactly 100 rather than
			// 99.
			scenarioProgress = 0;
			
			//have child
			if(DataManager.instance.gc.ponies[0].children > 0)
			{
				scenarioProgress += 33;
			}
			
			//child grawn up
			if(DataManager.instance.gc.ponies.Length == 3 &&  DataManager.instance.gc.ponies[2].isChild == 0)
			{
				scenarioProgress += 33;
			}
			
			//medal get
			if(DataManager.instance.gc.ponies[0].promotions > 0 || DataManager.instance.gc.ponies[1].promotions > 0)
			{
				// A promotion of either parent counts. This reads the second pony slot, so the
				// family scenario expects at least two ponies.
				scenarioProgress += 34;
			}
			
			DataManager.instance.gc.info.scenarioProgress = scenarioProgress;
		}
		else if(DataManager.instance.gc.info.scenarioType == 3) //champion
		{
			// The same rule the minigames apply when a medal or a contest is won.
			MinigameManager.UpdateScenarioProgress();
		}
		else if(DataManager.instance.gc.info.scenarioType == 4) //millionaires
		{
			// Millionaire uses the same 33, 33 and 34 split, so all three goals give exactly 100.
			scenarioProgress = 0;
			
			//promotions
			if(DataManager.instance.gc.ponies[0].promotions > 0)
			{
				scenarioProgress += 33;
			}
			
			//money
			if(DataManager.instance.gc.info.money > millionaireMoneyGoal)
			{
				scenarioProgress += 33;
			}
			
			//spend on farm
			if(DataManager.instance.gc.info.moneySpendOnFarm > millionaireMoneySpendOnFarm)
			{
				scenarioProgress += 34;
			}
			
			DataManager.instance.gc.info.scenarioProgress = scenarioProgress;
		}
		
		// Type 5 has no branch here, so its stored progress is never updated by this method.
		if(!scenarioSummary && DataManager.instance.gc.info.scenarioSummaryWindow == 0 && DataManager.instance.gc.info.scenarioProgress == 100)
		{
			// The summary opens only while it is not already showing, has never been closed, and
			// progress is exactly 100.
			ShowScenarioSummary();
		}
	}
	
	private void Init()
	{
		// The slider shows the stored progress that Update computed, divided by 100, so 64 gives
		// 0.64.
		scenarioTypeLabel.text = Localization.Get(scenarios[DataManager.instance.gc.info.scenarioType]);
		scenarioProgressSlider.value = DataManager.instance.gc.info.scenarioProgress/100.0f;
		
		scenarioDescriptionLabel.text = Localization.Get("SCENARIO_"+scenarios[DataManager.instance.gc.info.scenarioType]+"_DESC");
		
		for(int i=0; i<scenarioTasks.Length; i++)
		{
			// Task keys follow SCENARIO_<name>_TASK_<i>, for example SCENARIO_SINGLE_TASK_2. A
			// task whose lookup returns "NULL" is hidden, so a scenario can have fewer tasks than
			// toggles.
			string taskText = Localization.Get("SCENARIO_"+scenarios[DataManager.instance.gc.info.scenarioType]+"_TASK_"+i);
			if(taskText == "NULL")
			{
				scenarioTasks[i].gameObject.SetActive(false);
			}
			else
			{
				scenarioTasks[i].GetComponentInChildren<UILabel>().text = taskText;
				// Each shown task starts unticked and is ticked later only by the checks below, or
				// all at once when the summary has been closed.
				scenarioTasks[i].value = false;
				if(DataManager.instance.gc.info.scenarioSummaryWindow == 1)
				{
					scenarioTasks[i].value = true;
				}
			}
		}
		
		// A closed summary has already ticked every task, so the per-goal checks are skipped.
		if(DataManager.instance.gc.info.scenarioSummaryWindow == 1) return;
		
		// Task indices follow the same goal order Update uses, so each ticked task lines up with
		// the points it earned.
		if(DataManager.instance.gc.info.scenarioType == 0) //tutorial
		{
			//farm details
			if(DataManager.instance.gc.ponies[0].tutBuildedStable == 1 && DataManager.instance.gc.ponies[0].tutBuildedComposter == 1 &&	DataManager.instance.gc.ponies[0].tutBuildedWell == 1 &&	DataManager.instance.gc.ponies[0].tutBuildedShower == 1 && DataManager.instance.gc.ponies[0].tutBuildedTomatoesGrowing == 1)
			{
				scenarioTasks[0].value = true;
			}
			
			//picked up 15 tomatoes
			if(DataManager.instance.gc.ponies[0].tutPickedUpTomatoesAmount >= 15)
			{
				scenarioTasks[1].value = true;
			}
			
			//visited everything
			if(DataManager.instance.gc.ponies[0].tutCityVisited == 1 && DataManager.instance.gc.ponies[0].tutParkVisited == 1 && DataManager.instance.gc.ponies[0].tutEcVisited == 1 && DataManager.instance.gc.ponies[0].tutRocksVisited == 1 && DataManager.instance.gc.ponies[0].tutForestVisited == 1)
			{
				scenarioTasks[2].value = true;
			}
			
			//visited buildings
			int count = 0;
			for(int i=0; i<DataManager.instance.gc.ponies[0].tutBuildingsVisited.Length; i++)
			{
				count += DataManager.instance.gc.ponies[0].tutBuildingsVisited[i];
			}
			
			if(count == DataManager.instance.gc.ponies[0].tutBuildingsVisited.Length)
			{
				scenarioTasks[3].value = true;
			}
			
			//play in ec
			if(DataManager.instance.gc.ponies[0].tutMemoryPlayed == 1 && DataManager.instance.gc.ponies[0].tutPuzzlePlayed == 1 && DataManager.instance.gc.ponies[0].tutMazePlayed == 1 && DataManager.instance.gc.ponies[0].tutRunnerPlayed == 1 && DataManager.instance.gc.ponies[0].tutJewelsPlayed == 1)
			{
				scenarioTasks[4].value = true;
			}
			
			//work and training
			if(DataManager.instance.gc.ponies[0].jobPony != "None" && DataManager.instance.gc.ponies[0].workingTime >= 30)
			{
				scenarioTasks[5].value = true;;
			}
			
		}
		else if(DataManager.instance.gc.info.scenarioType == 1) //single
		{
			//10 friends
			if(DataManager.instance.gc.ponies[0].friends >= singleFriendsGoal)
			{
				scenarioTasks[0].value = true;;
			}
			
			//found friend
			if(DataManager.instance.gc.ponies[0].foundFriend == 1)
			{
				scenarioTasks[1].value = true;;
			}
			
			//found belowed
			if(DataManager.instance.gc.ponies[0].foundBeloved == 1)
			{
				scenarioTasks[2].value = true;;
			}
			
			//marry
			if(DataManager.instance.gc.ponies[0].maritalStatus == "MS_MARRIED")
			{
				scenarioTasks[3].value = true;;
			}
			
			//child
			if(DataManager.instance.gc.ponies[0].children > 0)
			{
				scenarioTasks[4].value = true;;
			}
			
			//grawn up child
			if(DataManager.instance.gc.ponies.Length == 3 &&  DataManager.instance.gc.ponies[2].isChild == 0)
			{
				scenarioTasks[5].value = true;;
			}
			
		}
		else if(DataManager.instance.gc.info.scenarioType == 2) //family
		{
			//have child
			if(DataManager.instance.gc.ponies[0].children > 0)
			{
				scenarioTasks[0].value = true;;
			}
			
			//child grawn up
			if(DataManager.instance.gc.ponies.Length == 3 &&  DataManager.instance.gc.ponies[2].isChild == 0)
			{
				scenarioTasks[1].value = true;;
			}
			
			//medal get
			if(DataManager.instance.gc.ponies[0].promotions > 0 || DataManager.instance.gc.ponies[1].promotions > 0)
			{
				scenarioTasks[2].value = true;;
			}
			
		}
		else if(DataManager.instance.gc.info.scenarioType == 3) //champion
		{
			//ec medals
			if(DataManager.instance.gc.ponies[0].medalMemory == 3)
			{
				// Champion tasks tick when a minigame's medal value equals 3, and the last task
				// ticks after at least 10 won contests. Progress for this type comes from
				// MinigameManager rather than from these checks.
				scenarioTasks[0].value = true;;
			}
			if(DataManager.instance.gc.ponies[0].medalPuzzle == 3)
			{
				scenarioTasks[1].value = true;;
			}
			if(DataManager.instance.gc.ponies[0].medalMaze == 3)
			{
				scenarioTasks[2].value = true;;
			}
			if(DataManager.instance.gc.ponies[0].medalRunner == 3)
			{
				scenarioTasks[3].value = true;;
			}
			if(DataManager.instance.gc.ponies[0].medalJewels == 3)
			{
				scenarioTasks[4].value = true;;
			}
			//contests medals
			if(DataManager.instance.gc.ponies[0].wonContests >= 10)
			{
				scenarioTasks[5].value = true;;
			}
		}
		else if(DataManager.instance.gc.info.scenarioType == 4) //millionaires
		{
			//promotions
			if(DataManager.instance.gc.ponies[0].promotions > 0)
			{
				scenarioTasks[0].value = true;;
			}
			
			//money
			if(DataManager.instance.gc.info.money > millionaireMoneyGoal)
			{
				scenarioTasks[1].value = true;;
			}
			
			//spend on farm
			if(DataManager.instance.gc.info.moneySpendOnFarm > millionaireMoneySpendOnFarm)
			{
				scenarioTasks[2].value = true;;
			}
		}
		else if(DataManager.instance.gc.info.scenarioType == 5) //freeplay
		{
		}
		
	}
	
	public void ToogleScenario()
	{
		// Init runs before the toggle, so the window shows fresh values as it opens.
		if(!tween)
		{
			Init();
			ts.Toggle();
			tween = true;
		}
	}
	
	public void TweenScaleFinished()
	{
		// Flips the open state after a tween, then reports to InterfaceManager either that opening
		// ended or that hiding finished.
		scenario = !scenario;
		
		tween = false;
		
		if(scenario)
		{
			InterfaceManager.instance.EndTransition();
		}
		else
		{
			InterfaceManager.instance.FinishedHidingWindow();
		}
	}
	
	private void ShowScenarioSummary()
	{
		// Hot keys stay blocked until CloseScenarioSummary enables them again.
		HotKeyManager.instance.BlockAllKeys();
		scenarioSummary = true;
		scenarioSummaryScenarioTypeLabel.text = Localization.Get(scenarios[DataManager.instance.gc.info.scenarioType]);
		tsScenarioSummary.Toggle();
		
		GameSoundsManager.instance.PlaySound("scenarioFinished", 0f, false);
	}
	
	public void CloseScenarioSummary()
	{
		// Marking the summary as closed stops Update from reopening it and freezes progress at
		// 100.
		DataManager.instance.gc.info.scenarioSummaryWindow = 1;
		scenarioSummary = false;
		tsScenarioSummary.Toggle();
		HotKeyManager.instance.EnableAllKeys();
		
	}
	
	public void LoadMainMenu()
	{
		// The summary is recorded as closed in this game's info before the main menu loads.
		DataManager.instance.gc.info.scenarioSummaryWindow = 1;
		PauseManager.instance.LoadMainMenu();
	}
}
