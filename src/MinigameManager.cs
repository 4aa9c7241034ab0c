/*
 * Keeps the minigame score and runs the shared flow around it: the Escape exit-confirm window, the
 * end-of-game summary and writing results into DataManager's save. Victory and GameOver each run
 * once, guarded by isGameOver. Both block UI input, play the banner, pick the medal and summary,
 * update the active pony's counters and tutorial flag, and refresh scenario progress in scenario
 * type 3. Exit and Again save before fading out.
 */
using UnityEngine;

public class MinigameManager : MonoBehaviour {
	public static MinigameManager instance;

	/// <summary>
	/// True while the exit window is open; MinigameTimeManager.TogglePause refuses to pause then.
	/// </summary>
	public bool confirm;
	public int points;

	public UILabel labelPoints;
	
	public UITweener exitConfirmTween;
	public UITweener contentTween;
	public UITweener endTween;

	public UILabel 		titleLabelSummary;
	public UILabel 		pointsLabelSummary;
	public UITexture	backgroundStarSummary;
	public UISprite		bowlSummary;
	public UISprite 	flagSummary;
	public UISprite 	dollarSummary;

	public TweenPosition bannerSummary;
	public TweenPosition anotherBanner;

	public Texture2D bgWon;
	public Texture2D bgLose;
	
	public bool isGameOver;
	
	/// <summary>
	/// Set on each exit-window toggle and cleared only by OnTransitionFinished, so presses in
	/// between are ignored.
	/// </summary>
	private bool inTransition;
	private UICamera _UICamera;
	void Awake () {
		_UICamera = GameObject.FindGameObjectWithTag ("GUICamera").GetComponent<UICamera> ();
		instance = this;
		// Time.timeScale is global and survives scene loads, so a pause or exit window left at 0
		// would freeze this scene.
		Time.timeScale = 1f;
		Screen.showCursor = true;
	}

	void Start () {
		if (DataManager.gameIdToLoad != null) {
			DataManager.instance.LoadGame ();
		}
		bannerSummary.method = UITweener.Method.BounceIn;
	}
	
	// Update is called once per frame
	void Update () {	
		if ( Input.GetKeyDown(KeyCode.Escape)) {
			OnExitPressed();
		}

		// The label is rebuilt every frame, so other scripts only change points.
		labelPoints.text = points + string.Empty;
	}

	public void OnExitPressed() {

		if (!inTransition && !MinigameTimeManager.instance.pause && !isGameOver){
			GameSoundsManager.instance.PlaySound("showWindow",0f, false);
			exitConfirmTween.Toggle();
			if (contentTween)
				contentTween.Toggle();
			// confirm still holds the old value here: opening the window freezes time, closing it
			// resumes time.
			if(!confirm) {
				Time.timeScale = 0f;
			} else {
				Time.timeScale = 1f;
			}
			confirm = !confirm;
			inTransition = true;
		}
	}
	
	public void OnTransitionFinished(){
		inTransition = false;
	}

	public void UIInputEnabled (bool inputEnabled) {
		// Turning the whole UICamera off blocks every UI click; ShowCards uses this while cards
		// are judged.
		_UICamera.enabled = inputEnabled;
	}

	public void Exit () {
		GameSoundsManager.instance.PlaySound("buttonClick",0f, false);
		SaveData ();
		SceneFadeInOut.instance.FadeToBlack("ExitMinigame");
	}

	public void Again () {
		GameSoundsManager.instance.PlaySound("buttonClick",0f, false);
		SaveData();
		SceneFadeInOut.instance.FadeToBlack("PlayAgainMinigame");
	}

	public void Victory () {
		if (!isGameOver) {
			DisableInput();
			isGameOver = true;
			BannerTween();
			SummaryMedal(true);
			backgroundStarSummary.mainTexture = bgWon;
			titleLabelSummary.text = Localization.Get("VICTORY");
			pointsLabelSummary.text = Localization.Get("POINTS") + ": " + points;
			GameSoundsManager.instance.PlaySound("win",0f, false);
			endTween.Toggle();

			CheckTutorial();

			// Victory pays out the score as money and counts both a won and an attended contest.
			DataManager.instance.gc.info.money += points;
			DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].wonContests++;
			DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].attendedContests++;
			if ( DataManager.instance.gc.info.scenarioType == 3 ) {
				UpdateScenarioProgress();
			}
		}
	}
	
	public void GameOver () {
		if (!isGameOver) {
			DisableInput();
			isGameOver = true;
			BannerTween();
			// In JewelsFinal, running out of time is scored like a victory, with medal, points,
			// money and a won contest; attendedContests is counted below for every scene.
			if (Application.loadedLevelName == "JewelsFinal") {
				SummaryMedal(true);
				backgroundStarSummary.mainTexture = bgWon;
				titleLabelSummary.text = Localization.Get("VICTORY");
				pointsLabelSummary.text = Localization.Get("POINTS") + ": " + points;
				DataManager.instance.gc.info.money += points;
				DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].wonContests++;
				GameSoundsManager.instance.PlaySound("win",0f, false);
			} else {	
				SummaryMedal(false);
				backgroundStarSummary.mainTexture = bgLose;
				titleLabelSummary.text = Localization.Get("GAME_OVER");
				pointsLabelSummary.text = string.Empty;
				GameSoundsManager.instance.PlaySound("gameOver",0f, false);
			}

			CheckTutorial();

			DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].attendedContests++;
			if ( DataManager.instance.gc.info.scenarioType == 3 ) {
				UpdateScenarioProgress();
			}
			endTween.Toggle();
		}
	}

	private void CheckTutorial () {
		// Only scenario type 0 records tutorials, matching the loaded scene against
		// PWGlobal.Minigame names.
		if (DataManager.instance.gc.info.scenarioType == 0) {
			if (Application.loadedLevelName == PWGlobal.Minigame["MEMORY"]) {
				DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tutMemoryPlayed = 1;
			}
			else if (Application.loadedLevelName == PWGlobal.Minigame["PUZZLE"]) {
				DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tutPuzzlePlayed = 1;
			}
			else if (Application.loadedLevelName == PWGlobal.Minigame["MAZE"]) {
				DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tutMazePlayed = 1;
			}
			else if (Application.loadedLevelName == PWGlobal.Minigame["RUNNER"]) {
				DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tutRunnerPlayed = 1;
			}
			else if (Application.loadedLevelName == PWGlobal.Minigame["JEWELS"]) {
				DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tutJewelsPlayed = 1;
			}
		}
	}

	public void ShowBannerSummary () {
		bannerSummary.gameObject.SetActive(true);
	}

	/// <summary>
	/// A win shows the bowl and dollar and hides the flag; a loss does the reverse. Points over 250
	/// earn medal 3, 201–250 medal 2 and 101–200 medal 1; 100 or fewer show no bowl and award
	/// nothing. For example, 230 points gives medal 2 and Bowl2.
	/// </summary>
	private void SummaryMedal (bool victory) {
		bowlSummary.enabled = victory;
		flagSummary.enabled = !victory;
		dollarSummary.enabled = victory;
		if (victory) {
			if (points > 250) {
				Medal(3);
				bowlSummary.spriteName = "Bowl1";
			}
			else if (points <= 250 && points > 200) {
				Medal(2);
				bowlSummary.spriteName = "Bowl2";
			}
			else if (points <= 200 && points > 100) {
				Medal(1);
				bowlSummary.spriteName = "Bowl3";
			}
			else {
				bowlSummary.enabled = false;
			}
		}

	}

	private void Medal (int p) {
		// Keeps the best medal per minigame: a value is only raised, never lowered, and scenes not
		// listed award nothing.
		switch (Application.loadedLevelName) {
			case "JewelsFinal": 
				if (DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalJewels < p) {
					DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalJewels = p;
				}
				break;
			case "Maze": 
				if (DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalMaze < p) {
					DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalMaze = p;
				}
				break;
			case "Memory": 
				if (DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalMemory < p) {
					DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalMemory = p;
				}
				break;	
			case "Puzzle": 
				if (DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalPuzzle < p) {
					DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalPuzzle = p;
				}
				break;
			case "Runner":
				if (DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalRunner < p) {
					DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalRunner = p;
				}
				break;
		}
	}

	private void DisableInput () {
		// Limits UICamera events to layer 13 alone, so only UI on that layer keeps answering
		// clicks after the game ends.
		LayerMask mask = 1<<13;
		_UICamera.eventReceiverMask = mask;
	}

	private void BannerTween () {
		if (anotherBanner) {
			anotherBanner.method = UITweener.Method.Linear;
			anotherBanner.Toggle();
		}
	}

	private void SaveData () {
		// Records which scene was played before saving.
		DataManager.instance.gc.info.lastMinigame = Application.loadedLevelName;
		DataManager.instance.SaveGame();
	}

	/// <summary>
	/// Reads pony 0, not activePony. It adds 16 for each of the five minigames with medal 3 and 20
	/// for at least 10 won contests, up to 100; for example, gold in Memory and Maze with 12 wins
	/// gives 52.
	/// </summary>
	public static void UpdateScenarioProgress () {
		int progress = 0;
		if (DataManager.instance.gc.ponies[0].medalMemory == 3) {
			progress += 16;
		}
		if (DataManager.instance.gc.ponies[0].medalPuzzle == 3) {
			progress += 16;
		}
		if (DataManager.instance.gc.ponies[0].medalMaze == 3) {
			progress += 16;
		}
		if (DataManager.instance.gc.ponies[0].medalRunner == 3) {
			progress += 16;
		}
		if (DataManager.instance.gc.ponies[0].medalJewels == 3) {
			progress += 16;
		}
		if ( DataManager.instance.gc.ponies[0].wonContests >= 10 ) {
			progress += 20; 
		}
		DataManager.instance.gc.info.scenarioProgress = progress;
	}

	public void AddPointsForTime () {
		// Adds the whole seconds left on the clock.
		points += MinigameTimeManager.instance.GetTime();
	}
}
