/*
 * A trigger volume that sends the player to another level. It stops the pony, records the target
 * level and saves, then fades to black with the "ShowLoadingFarm" callback. In a farm tutorial, it
 * may show tutorial window 12 instead.
 */
using UnityEngine;

public class LocationTeleportController : MonoBehaviour
{
		public string levelToLoad;
		public Transform spawnPoint;

		// Use this for initialization
		void Start()
		{
		
		}
		
		// Update is called once per frame
		void Update()
		{
		
		}

		void OnTriggerEnter(Collider other)
		{
				if(other.tag == "Player")
				{
						// Stopping first keeps the pony from walking on while the scene fades out.
						other.GetComponent<PonyMovementController>().StopMove();
						// This is set before any branch, so the loader already knows the target if
						// the tutorial window defers the switch.
						LoadingManager.instance.levelToLoad = levelToLoad;

						if(Application.loadedLevelName == PWGlobal.Location["FARM"] && TutorialManager.instance.IsTutorialScenario())
						{
								// Window 12 replaces the teleport only when it may be shown and
								// the tutorial flag is off. Otherwise the switch goes ahead.
								if(TutorialManager.instance.CanShowInfoWindow(12) && !TutorialManager.instance.tutorial)
								{
										TutorialManager.instance.ShowInfoWindow(12);

								}else
								{
										DataManager.instance.SaveGame();
										SceneFadeInOut.instance.FadeToBlack("ShowLoadingFarm");
								}

						}else
						{
								DataManager.instance.SaveGame();
								SceneFadeInOut.instance.FadeToBlack("ShowLoadingFarm");
						}
				}
		}
}
