/*
 * Animates the main menu with iTween. RotateTo maps a menu option to a world rotation over 2 s and
 * reverses the sky spin. CONTINUE and NEW_GAME instead move the camera inside and narrow its field
 * of view, and 1 s later fade out with a step name. GoToOutside runs the opposite camera move and
 * widens the view back from 40 to 60. Both view tweens report each value through ChangeFovValue on
 * this object.
 */
using UnityEngine;
using System.Collections;

public class WorldRotator : MonoBehaviour {
	public static WorldRotator instance;
	
	public GameObject worldObject;
	public GameObject sky;
	public GameObject mainCamera;
	
	public GameObject backButton;
	
	void Awake() {
		instance = this;
		mainCamera = Camera.main.gameObject;
	}
	
	public void RotateTo(MainMenuManager.MenuOption option){
		audio.PlayDelayed(0.1f); // delayed because of button hover bug
		Hashtable ht_rot = new Hashtable();
		Vector3 rotation = Vector3.zero;
		// QUIT keeps rotation at zero, so the world still turns to (0,0,0) and the sky still
		// reverses.
		switch(option) {
		case MainMenuManager.MenuOption.CONTINUE:
			StartCoroutine(GoToInside(MainMenuManager.MenuOption.CONTINUE));	
			return;
		case MainMenuManager.MenuOption.PLAY_GAME:
			rotation = new Vector3(533,-136,-40);
			break;
		case MainMenuManager.MenuOption.NEW_GAME:
			StartCoroutine(GoToInside(MainMenuManager.MenuOption.NEW_GAME));
			return;
		case MainMenuManager.MenuOption.PROFILES:
			rotation = new Vector3(13,-12,-80);
			break;
		case MainMenuManager.MenuOption.SETTINGS:
			rotation = new Vector3(-14f,-70f,-130f);
			break;
		case MainMenuManager.MenuOption.CREDITS:
			rotation = new Vector3(50,195,62);
			break;
		case MainMenuManager.MenuOption.QUIT:
			break;
		case MainMenuManager.MenuOption.BACK:
			// Leaving the new-game panel moves the camera back out without turning the world or
			// the sky.
			if(MainMenuManager.instance.currentPanel == MainMenuManager.instance.newGamePanel){
				GoToOutside();
				MainMenuManager.instance.lastPanel = MainMenuManager.instance.mainMenuPanel;
				return;
			}else{
				rotation = new Vector3(-20,0,0);
			}
			break;
		}
		
		InvertSkyMovement();
		
		ht_rot.Add("rotation", rotation);
		ht_rot.Add("time", 2f);
		iTween.RotateTo(worldObject, ht_rot);	
	}
	
	public IEnumerator GoToInside(MainMenuManager.MenuOption option){
		Hashtable ht_rot = new Hashtable();
		ht_rot.Add("rotation", new Vector3(7,347,357));
		ht_rot.Add("time", 2f);
		
		Hashtable ht_pos = new Hashtable();
		ht_pos.Add("position", new Vector3(0.2f,1.2f,-0.5f));
		ht_pos.Add("time", 2f);
		
		// Tweens from 60 to 40 over 0.5 s and passes each step by name to ChangeFovValue, which
		// must exist on this object.
		Hashtable ht_fov = iTween.Hash("from", 60f, "to", 40f, "time", 0.5f, "onupdate", "ChangeFovValue");
		iTween.ValueTo(gameObject, ht_fov);
		
		iTween.MoveTo(mainCamera, ht_pos);
		iTween.RotateTo(mainCamera, ht_rot);
		
		backButton.GetComponent<UIButton>().isEnabled = true;
		
		// The fade starts 1 s in, while the 2 s camera move is still running.
		yield return new WaitForSeconds(1);
		
		if(option == MainMenuManager.MenuOption.NEW_GAME){
			SceneFadeInOut.instance.FadeToBlack("LoadPonyCreator");
		}
		else if(option == MainMenuManager.MenuOption.CONTINUE){
			SceneFadeInOut.instance.FadeToBlack("ShowLoadingMainMenu");
		}
	}
	
	public void GoToOutside(){
		Hashtable ht_rot = new Hashtable();
		ht_rot.Add("rotation", new Vector3(17f,0,0));
		ht_rot.Add("time", 2f);
		
		Hashtable ht_pos = new Hashtable();
		ht_pos.Add("position", new Vector3(0f,1.39f,-1f));
		ht_pos.Add("time", 2f);
		
		Hashtable ht_fov = iTween.Hash("from", 40f, "to", 60f, "time", 0.5f, "onupdate", "ChangeFovValue");
		iTween.ValueTo(gameObject, ht_fov);
		
		iTween.MoveTo(mainCamera, ht_pos);
		iTween.RotateTo(mainCamera, ht_rot);
	}
	
	public void InvertSkyMovement(){
		Vector3 rps = sky.GetComponent<Spin>().rotationsPerSecond;
		// Reverses the spin; e.g. (0,0.02,0) becomes (0,-0.02,0).
		sky.GetComponent<Spin>().rotationsPerSecond = -rps;
		
		Hashtable ht = new Hashtable();
		// Adds 70 degrees against the old spin axis over 2 s; the example above gives (0,-70,0).
		ht.Add("amount", -rps.normalized * 70);
		ht.Add("time", 2f);
		iTween.RotateAdd(sky, ht);
	}
	
	void ChangeFovValue(float value){
		Camera.main.fieldOfView = value;
	}
}
