/*
 * Shows the active pony's medals for five mini-games, plus an overall trophy, in a window that
 * opens in two stages: a scale tween of the panel, then a cabinet door animation. Opening runs
 * ToogleAchievements, then TweenScaleFinished, then OpeningDoorsFinished. Closing runs
 * ToogleAchievements, then ClosingDoorsFinished, then TweenScaleFinished, so TweenScaleFinished
 * branches on whether the window is open. The tween flag blocks another toggle until a sequence
 * ends, and achievements flips only at the last step of each direction. Medal data is read again
 * from DataManager each time the window opens.
 */
using UnityEngine;

public class AchievementsManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it holds whichever instance woke last.
	/// </summary>
	public static AchievementsManager instance;
	
	/// <summary>
	/// True only while the window is fully open; it flips at the end of each open or close
	/// sequence, not when the sequence starts.
	/// </summary>
	public bool achievements;
	public UIPanel panel;
	public Animator cabinetAnimator;

	public UISprite memory;
	public UISprite puzzle;
	public UISprite runner;
	public UISprite maze;
	public UISprite jewels;
	public UISprite trophy;
	/// <summary>
	/// Indexed by medal level minus one, so level 1 shows the "...Bowl3" entry and level 3 shows
	/// the "...Bowl1" entry.
	/// </summary>
	public string[] memorySprites = {"MemoBowl3","MemoBowl2","MemoBowl1"};
	public string[] puzzleSprites = {"PuzzleBowl3","PuzzleBowl2","PuzzleBowl1"};
	public string[] runnerSprites = {"NinjaBowl3","NinjaBowl2","NinjaBowl1"};
	public string[] mazeSprites = {"MazeBowl3","MazeBowl2","MazeBowl1"};
	public string[] jewelsSprites = {"GemBowl3","GemBowl2","GemBowl1"};
	private UISprite[] slots;
	private string[] slotSprites;
	private Color[] slotColors;


	void Awake () {
		instance = this;
		achievements = false;
		// Cached for ts.Toggle, which reverses the panel's scale tween on each call, growing the
		// panel on open and shrinking it on close.
		ts = panel.gameObject.GetComponent<TweenScale>();
		// The scene's sprite and colour of each slot, for a game the shown pony has no medal in.
		slots = new UISprite[]{memory, puzzle, runner, maze, jewels, trophy};
		slotSprites = new string[slots.Length];
		slotColors = new Color[slots.Length];
		for(int i=0; i<slots.Length; i++){
			slotSprites[i] = slots[i].spriteName;
			slotColors[i] = slots[i].color;
		}
	}
	

	void Start () {

	}


	void Update () {
	
	}

	public void InitiateInterface(){
		// Each slot starts as the scene set it up, so a medal of 0 (and a trophy not earned) shows
		// no medal of a pony shown before.
		for(int i=0; i<slots.Length; i++){
			slots[i].spriteName = slotSprites[i];
			slots[i].color = slotColors[i];
		}
		// Medal values are expected to run from 0 to 3. A value of 2, for example, selects
		// memorySprites[1], "MemoBowl2", and tints the slot white.
		if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalMemory != 0){
			memory.color = Color.white;
			memory.spriteName = memorySprites[DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalMemory - 1];
		}
		if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalPuzzle != 0){
			puzzle.color = Color.white;
			puzzle.spriteName = puzzleSprites[DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalPuzzle - 1];
		}
		if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalRunner != 0){
			runner.color = Color.white;
			runner.spriteName = runnerSprites[DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalRunner - 1];
		}
		if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalMaze != 0){
			maze.color = Color.white;
			maze.spriteName = mazeSprites[DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalMaze - 1];
		}
		if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalJewels != 0){
			jewels.color = Color.white;
			jewels.spriteName = jewelsSprites[DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalJewels - 1];
		}

		// The trophy follows the lowest medal across all five games: all at 3 gives "Bowl1", all
		// at least 2 gives "Bowl2", and all at least 1 gives "Bowl3". With any game at 0 it keeps
		// the scene's look restored above. Example: medals 3, 3, 2, 3, 3 fail the first test and
		// pass the second, giving "Bowl2".
		if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalMemory == 3 && 
		   DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalPuzzle == 3 && 
		   DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalRunner == 3 && 
		   DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalMaze == 3 && 
		   DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalJewels == 3){
			trophy.color = Color.white;
			trophy.spriteName = "Bowl1";
		}else if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalMemory >= 2 && 
		         DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalPuzzle >= 2 &&
		         DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalRunner >= 2 &&
		         DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalMaze >= 2 &&
		         DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalJewels >= 2){
			trophy.color = Color.white;
			trophy.spriteName = "Bowl2";
		}else if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalMemory >= 1 && 
		         DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalPuzzle >= 1 &&
		         DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalRunner >= 1 &&
		         DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalMaze >= 1 &&
		         DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].medalJewels >= 1){
			trophy.color = Color.white;
			trophy.spriteName = "Bowl3";
		}
	}

	#region ANIMATIONS


	public void ToogleAchievements() {
		// Calls made while a sequence is still running are ignored.
		if(!tween) {
			if(!achievements){
				// The panel is enabled and filled before the scale tween starts, so it grows with
				// the current medals already shown.
				panel.enabled = !achievements;
				InitiateInterface();
				ts.Toggle ();
				tween = true;
			}else{
				// Closing starts by shutting the doors; ClosingDoorsFinished then shrinks the
				// panel.
				cabinetAnimator.SetBool("open", false);
				tween = true;
			}
		}
	}

	private TweenScale ts;
	private bool tween;

	/// <summary>
	/// When opening, the grown panel then opens the doors. When closing, the shrunk panel is
	/// disabled and the sequence ends here.
	/// </summary>
	public void TweenScaleFinished() {
		if(!achievements) {
			cabinetAnimator.SetBool("open", true);
		}else {	
			panel.enabled = !achievements;
			achievements = !achievements;
			tween = false;
			InterfaceManager.instance.FinishedHidingWindow();
		}
	}


	/// <summary>
	/// Last step of opening: marks the window open and releases the toggle lock.
	/// </summary>
	public void OpeningDoorsFinished(){
		achievements = !achievements;
		tween = false;
		InterfaceManager.instance.EndTransition();
	}

	public void ClosingDoorsFinished(){
		ts.Toggle ();
	}

	
	#endregion
}
