using UnityEngine;

/// <summary>
/// Forwards door animation completion to the achievements singleton; keeps no state.
/// </summary>
public class CabinetController : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OnFinishedClosingDoors()
	{
		AchievementsManager.instance.ClosingDoorsFinished();
	}
	
	public void OnFinishedOpeningDoors()
	{
		AchievementsManager.instance.OpeningDoorsFinished();
	}
}
