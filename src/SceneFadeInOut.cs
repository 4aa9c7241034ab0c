using UnityEngine;

/// <summary>
/// Full-screen overlay above every panel, faded between clear and black. When a fade ends it runs
/// the step its caller named; the names are not methods anywhere, so each is mapped here.
/// </summary>
public class SceneFadeInOut : MonoBehaviour {

	public static SceneFadeInOut instance;
	
	// Seconds of real time a fade takes; minigames fade out while timeScale is 0.
	private float fadeDuration = 1.0f;
	
	// The overlay; clear when the level starts.
	private Color color = Color.clear;
	private Color fadeFrom;
	private Color fadeTo;
	private float fadeStart;
	private bool fading;
	private string callback;
	
	void Awake () {
		instance = this;
	}
	
	void Update () {
		if (!fading) {
			return;
		}
		
		float t = (Time.realtimeSinceStartup - fadeStart) / fadeDuration;
		color = Color.Lerp(fadeFrom, fadeTo, t);
		
		if (t >= 1.0f) {
			fading = false;
			RunCallback(callback);
		}
	}
	
	public void SetWhite () {
		fading = false;
		color = Color.white;
	}
	
	public void SetBlack () {
		fading = false;
		color = Color.black;
	}
	
	public void SetClear () {
		fading = false;
		color = Color.clear;
	}
	
	public void FadeToBlack (string cb) {
		StartFade(Color.black, cb);
	}
	
	/// <summary>
	/// Fades the overlay out in its current colour, so white after SetWhite stays white.
	/// </summary>
	public void FadeToClear (string cb) {
		StartFade(new Color(color.r, color.g, color.b, 0.0f), cb);
	}
	
	// A new fade replaces a running one, whose step then never runs.
	private void StartFade (Color to, string cb) {
		fadeFrom = color;
		fadeTo = to;
		fadeStart = Time.realtimeSinceStartup;
		callback = cb;
		fading = true;
	}
	
	private void RunCallback (string cb) {
		switch (cb) {
			case "ShowLoadingMainMenu":
				MainMenuManager.instance.ShowLoading();
				break;
			case "LoadLastLocation":
				Application.LoadLevel(MainMenuManager.levelToLoad);
				break;
			case "LoadPonyCreator":
				Application.LoadLevel("(04)PonyCreator");
				break;
			case "LoadMainMenu":
				// The main menu is level 1, after the level that holds the persistent objects.
				Application.LoadLevel(1);
				break;
			case "ShowLoadingPonyCreator":
				ScenarioChooser.instance.ShowLoading();
				break;
			case "LoadFarm":
				Application.LoadLevel(PWGlobal.Location["FARM"]);
				break;
			case "ShowLoadingFarm":
				LoadingManager.instance.ShowLoading();
				break;
			case "LoadLevel":
				Application.LoadLevel(LoadingManager.instance.levelToLoad);
				break;
			case "HideLoadingFarm":
				LoadingManager.instance.ShowGame();
				break;
			case "LoadingFarmEnded":
				LocationManager.instance.StartGame();
				break;
			case "ExitMinigame":
				// Saving in a minigame keeps lastLocation, so it is still the location the
				// minigame was entered from.
				Application.LoadLevel(DataManager.instance.gc.info.lastLocation);
				break;
			case "PlayAgainMinigame":
				Application.LoadLevel(Application.loadedLevelName);
				break;
		}
	}
}
