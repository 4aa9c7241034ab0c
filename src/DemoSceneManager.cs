/*
 * Provides QuitGame, which closes the application; its other methods are empty.
 */
using UnityEngine;

public class DemoSceneManager : MonoBehaviour 
{
	private void Start() 
	{
		
	}
	
	private void Update() 
	{
	
	}
	
	public void QuitGame()
	{
		Application.Quit();
	}
}
