/*
 * Counts the minigame down from timeAmount and owns pausing. Start leaves the game paused with
 * timeScale 0 until StartGame, which also enables the P key. Update decrements with scaled time,
 * shows mm:ss, warns once at 0:05 and calls MinigameManager.GameOver whenever the clock is at or
 * below zero.
 */
using UnityEngine;

public class MinigameTimeManager : MonoBehaviour {
	public static MinigameTimeManager instance;
	public bool pause;
	public float timeAmount;

	public UILabel labelTime;
	
	public UITweener pauseTween;
	
	private int minutes;
	private int seconds;
	private int totalSeconds;
	private float timeGame;
	private bool inTransition;

	private bool startGame;

	public bool lastSeconds;
	void Awake () {
		instance = this;
	}

	void Start () {
		timeGame = timeAmount;
		Pause();
	}
	
	// Update is called once per frame
	void Update () {
		if( Input.GetKeyDown(KeyCode.P) && !MinigameManager.instance.isGameOver && startGame){
			TogglePause();
		}

		if (timeGame > 0f && !pause && !MinigameManager.instance.isGameOver) {
			timeGame -= Time.deltaTime;
			// Whole seconds are truncated, so 65.7 seconds left shows 01:05.
			totalSeconds = (int) timeGame;
			minutes = totalSeconds / 60; 
			seconds = totalSeconds % 60;
			
			labelTime.text = minutes.ToString("D2") + ":" + seconds.ToString("D2");
			// lastSeconds keeps the warning to one play per pass through 0:05.
			if (minutes == 0 && seconds == 5 && !lastSeconds) {
				AudioSource.PlayClipAtPoint(SoundManager.instance.time, Vector3.zero);
				lastSeconds = true;
			}
		} 

		// This is called every frame once time is out; GameOver's isGameOver guard makes it act
		// once.
		if (timeGame <= 0f) {
			MinigameManager.instance.GameOver();
		}

	}

	public int GetTime () {
		return (int) timeGame;
	}

	public void TogglePause(){
		// Ignored while the exit window is open, so pause and exit never overlap.
		if (!inTransition && !MinigameManager.instance.confirm) {
			pauseTween.Toggle();
			if (MinigameManager.instance.contentTween)
				MinigameManager.instance.contentTween.Toggle();

			if(!pause) {
				Pause();
			} else {
				Unpause();
			}
		}
	}

	public void Pause () {
		GameSoundsManager.instance.PlaySound("showWindow",0f, false);
		pause = true;
		Time.timeScale = 0f;
	}

	public void Unpause () {
		pause = false;
		Time.timeScale = 1f;
		GameSoundsManager.instance.PlaySound("showWindow",0f, false);
	}

	public void StartGame () {
		startGame = true;
		Unpause ();
	}

	public void OnTransitionFinished(){
		inTransition = false;
	}

	public void AddTime (float amount) {
		timeGame += amount;
	}
}
