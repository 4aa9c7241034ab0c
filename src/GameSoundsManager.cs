/*
 * Plays game sound effects through the single audio source on this object, reached through a
 * static instance that Awake sets. PlaySound stops any current sound, picks a clip field by its
 * string name, sets looping and starts it now or after a delay. StopSound halts playback and
 * clears looping.
 */
using UnityEngine;

public class GameSoundsManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it is null until some instance wakes, and the last one to wake wins.
	/// </summary>
	public static GameSoundsManager instance;
	
	public AudioClip buttonClick;
		
	//Other clips
	public AudioClip showWindow;
	public AudioClip showGablote;
	public AudioClip scenarioFinished;
	public AudioClip getMarried;
	public AudioClip childBorn;
	public AudioClip backpackUse;
	public AudioClip backpackEat;
	public AudioClip givePresent;
	public AudioClip brush;
	public AudioClip buildBuilding;
	public AudioClip destroyBuilding;
	public AudioClip backpackSell;
	public AudioClip gotJob;
	public AudioClip duringAction;
	public AudioClip workEnd;
	public AudioClip workPromotion;
	public AudioClip win;
	public AudioClip gameOver;

	// Use this for initialization
	void Awake () {
		instance = this;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Names must match the clip field names exactly, case included; an unmatched name leaves the
	/// previous clip assigned, so that clip plays again.
	/// </summary>
	public void PlaySound(string clipName, float delay = 0f, bool inLoop = false){
		// Only one clip can sound at once, so a new request cuts off the current one.
		if(audio.isPlaying){
			audio.Stop();
		}
		if(clipName == "buttonClick"){
			audio.clip = buttonClick;
		}else if(clipName == "showWindow"){
			audio.clip = showWindow;
		}else if(clipName == "showGablote"){
			audio.clip = showGablote;
		}else if(clipName == "buildBuilding"){
			audio.clip = buildBuilding;
		}else if(clipName == "destroyBuilding"){
			audio.clip = destroyBuilding;
		}else if(clipName == "win"){
			audio.clip = win;
		}else if(clipName == "gameOver"){
			audio.clip = gameOver;
		}else if(clipName == "getMarried"){
			audio.clip = getMarried;
		}else if(clipName == "childBorn"){
			audio.clip = childBorn;
		}else if(clipName == "scenarioFinished"){
			audio.clip = scenarioFinished;
		}else if(clipName == "backpackUse"){
			audio.clip = backpackUse;
		}else if(clipName == "backpackEat"){
			audio.clip = backpackEat;
		}else if(clipName == "backpackSell"){
			audio.clip = backpackSell;
		}else if(clipName == "givePresent"){
			audio.clip = givePresent;
		}else if(clipName == "brush"){
			audio.clip = brush;
		}else if(clipName == "gotJob"){
			audio.clip = gotJob;
		}else if(clipName == "duringAction"){
			audio.clip = duringAction;
		}else if(clipName == "workEnd"){
			audio.clip = workEnd;
		}else if(clipName == "workPromotion"){
			audio.clip = workPromotion;
		}
		
		// Looping stays on after this call until StopSound or another PlaySound with inLoop false.
		audio.loop = inLoop;
		// Delay is in seconds; for example 0.5 starts half a second later, while zero or a
		// negative value starts at once.
		if(delay > 0){
			audio.PlayDelayed(delay);
		}else{
			audio.Play();
		}
	}
	
	public void StopSound(){
		if(audio.isPlaying){
			audio.Stop();
			// Looping is cleared only when something was playing.
			audio.loop = false;
		}
	}


}
