/*
 * Runs the loading screen: the panel, animation and clouds start on load, and Update fills the
 * indicator at a random rate until it is full, then stops them. HideLoading and ShowLoading hand
 * over to SceneFadeInOut with named callbacks, and ShowGame hides the panel and fades the game in.
 */
using UnityEngine;

public class LoadingManager : MonoBehaviour 
{
	public static LoadingManager instance;
	
	public bool loading;
	
	public GameObject loadingPanel;
	
	public UI2DSpriteAnimation anim;
	
	public LoadingCloudsController lcc;
	
	public UISprite indicator;
	
	public Vector2 amount;
	
	public string levelToLoad;
	
	private bool loadIndicator;
	
	void Awake () 
	{
		Screen.showCursor = false;
		
		instance = this;
		
		loadingPanel.SetActive(true);
		
		loading = true;
	}
	
	void Start () 
	{
		StartLoading();
	}
	
	void Update () 
	{
		if(loadIndicator){
			// Each frame adds deltaTime times a random rate between amount.x and amount.y; with
			// (0.2, 0.4) the bar fills in about 2.5 to 5 seconds.
			indicator.fillAmount += Time.deltaTime * Random.Range(amount.x, amount.y);
			
			if(indicator.fillAmount >= 1){
				indicator.fillAmount = 1;
				StopLoading();
			}
		}
	}
	
	private void StartLoading(){
		anim.enabled = true;
		lcc.StartClouds();
		loadIndicator = true;
	}
	
	private void StopLoading(){
		anim.enabled = false;
		lcc.StopClouds();
		loadIndicator = false;
	}
	
	private void Reset(){
		indicator.fillAmount = 0;
	}
	
	public void HideLoading(){
		// A bar that is still filling jumps to full and stops growing.
		if(indicator.fillAmount < 1){
			loadIndicator = false;
			indicator.fillAmount = 1;
		}
		
		SceneFadeInOut.instance.SetClear();
		SceneFadeInOut.instance.FadeToBlack("HideLoadingFarm");
	}
	
	public void ShowLoading(){
		Screen.showCursor = false;
		
		loadingPanel.SetActive(true);
		
		loading = true;
		
		StartLoading();
		
		SceneFadeInOut.instance.FadeToClear("LoadLevel");
	}
	
	public void ShowGame(){
		anim.enabled = false;
		
		// The bar is emptied here so the next ShowLoading starts from zero.
		Reset();
		
		loadingPanel.SetActive(false);
		
		// Starts from black so that the fade to clear reveals the game.
		SceneFadeInOut.instance.SetBlack();
		SceneFadeInOut.instance.FadeToClear("LoadingFarmEnded");
	}
}
