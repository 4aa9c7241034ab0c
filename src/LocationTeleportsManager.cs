/*
 * Places the pony at the correct entry point when a location scene loads. SetPonySpawnPoint first
 * defers to MinigameTeleportsManager when one exists and a last minigame is recorded. It then
 * handles a return from the makeover studio in the city. Otherwise it picks one of the
 * teleportControllers' spawn points from the current scene and gc.info.lastLocation. SetPosAndRot
 * performs the move with the pony's NavMeshAgent switched off around it.
 */
using UnityEngine;

public class LocationTeleportsManager : MonoBehaviour
{
	public static LocationTeleportsManager instance;

	/// <summary>
	/// What each index means depends on the scene. In CITY, 0 serves arrivals from the city or
	/// farm, 1 from the park or ponds, and 2 from EC or forest, so each scene needs as many entries
	/// as its branch below uses.
	/// </summary>
	public LocationTeleportController[] teleportControllers;
	public Transform makeoverStudioSpawnPoint;
	
	void Awake() 
	{
		instance = this;
	}
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}
	
	public void SetPonySpawnPoint(Transform pony)
	{
		// A recorded minigame takes precedence over every location rule below.
		if(MinigameTeleportsManager.instance && DataManager.instance.gc.info.lastMinigame != string.Empty)
		{
			MinigameTeleportsManager.instance.SetPonySpawnPoint(pony);
		}
		else if(Application.loadedLevelName == PWGlobal.Location["CITY"] && DataManager.instance.gc.info.wasInMakeoverStudio == 1 && makeoverStudioSpawnPoint)
		{
			SetPosAndRot(pony, makeoverStudioSpawnPoint);
			
			// Clearing the flag makes the studio spawn one-time, so the next city load uses the
			// teleport rules.
			DataManager.instance.gc.info.wasInMakeoverStudio = 0;
		}
		else	//not from a minigame
		{
			string lastLevel = DataManager.instance.gc.info.lastLocation;
			
			//from farm
			if(Application.loadedLevelName == PWGlobal.Location["FARM"])
			{
				// Farm to farm keeps the current position; any scene and last-location pair not
				// listed below also leaves the pony where it is.
				if(lastLevel == PWGlobal.Location["FARM"]){
				
				}
				else
				{
					SetPosAndRot(pony, teleportControllers[0].spawnPoint);
				}
			}
			//from city
			else if(Application.loadedLevelName == PWGlobal.Location["CITY"])
			{
				if(lastLevel == PWGlobal.Location["CITY"])
				{
					SetPosAndRot(pony, teleportControllers[0].spawnPoint);
				}
				else if(lastLevel == PWGlobal.Location["FARM"])
				{
					SetPosAndRot(pony, teleportControllers[0].spawnPoint);
				}
				else if(lastLevel == PWGlobal.Location["PARK"] || lastLevel == PWGlobal.Location["PONDS"])
				{
					SetPosAndRot(pony, teleportControllers[1].spawnPoint);
				}
				else if(lastLevel == PWGlobal.Location["EC"] || lastLevel == PWGlobal.Location["FOREST"])
				{
					SetPosAndRot(pony, teleportControllers[2].spawnPoint);
				}
			} //from park
			else if(Application.loadedLevelName == PWGlobal.Location["PARK"])
			{
				if(lastLevel == PWGlobal.Location["PARK"])
				{
					SetPosAndRot(pony, teleportControllers[0].spawnPoint);
				}
				else if(lastLevel == PWGlobal.Location["CITY"] || lastLevel == PWGlobal.Location["FARM"])
				{
					SetPosAndRot(pony, teleportControllers[0].spawnPoint);
				}
				else if(lastLevel == PWGlobal.Location["EC"])
				{
					SetPosAndRot(pony, teleportControllers[1].spawnPoint);
				}
				else if(lastLevel == PWGlobal.Location["PONDS"] || lastLevel == PWGlobal.Location["FOREST"])
				{
					SetPosAndRot(pony, teleportControllers[2].spawnPoint);
				}
			} 
			//from ec
			else if(Application.loadedLevelName == PWGlobal.Location["EC"])
			{
				if(lastLevel == PWGlobal.Location["EC"])
				{
					SetPosAndRot(pony, teleportControllers[0].spawnPoint);
				}
				else if(lastLevel == PWGlobal.Location["CITY"] || lastLevel == PWGlobal.Location["FARM"])
				{
					SetPosAndRot(pony, teleportControllers[0].spawnPoint);
				}
				else if(lastLevel == PWGlobal.Location["PARK"])
				{
					SetPosAndRot(pony, teleportControllers[1].spawnPoint);
				}
				else if(lastLevel == PWGlobal.Location["PONDS"] || lastLevel == PWGlobal.Location["FOREST"])
				{
					SetPosAndRot(pony, teleportControllers[2].spawnPoint);
				}
			} 
			//from pond
			else if(Application.loadedLevelName == PWGlobal.Location["PONDS"])
			{
				if(lastLevel == PWGlobal.Location["PONDS"])
				{
					SetPosAndRot(pony, teleportControllers[0].spawnPoint);
				}
				else if(lastLevel == PWGlobal.Location["PARK"] || lastLevel == PWGlobal.Location["CITY"] || lastLevel == PWGlobal.Location["FARM"])
				{
					SetPosAndRot(pony, teleportControllers[0].spawnPoint);
				}
				else if(lastLevel == PWGlobal.Location["FOREST"] || lastLevel == PWGlobal.Location["EC"])
				{
					SetPosAndRot(pony, teleportControllers[1].spawnPoint);
				}
			} 
			//from forest
			else if(Application.loadedLevelName == PWGlobal.Location["FOREST"])
			{
				if(lastLevel == PWGlobal.Location["FOREST"])
				{
					SetPosAndRot(pony, teleportControllers[0].spawnPoint);
				}
				else if(lastLevel == PWGlobal.Location["PONDS"] || lastLevel == PWGlobal.Location["PARK"] || lastLevel == PWGlobal.Location["CITY"] || lastLevel == PWGlobal.Location["FARM"])
				{
					SetPosAndRot(pony, teleportControllers[0].spawnPoint);
				}
				else if(lastLevel == PWGlobal.Location["EC"])
				{
					SetPosAndRot(pony, teleportControllers[1].spawnPoint);
				}
			}
		}
	}
	
	/// <summary>
	/// The agent is disabled while the transform is set so it does not drive the pony during the
	/// move, then enabled again at the new spot with position and rotation updates restored.
	/// </summary>
	private void SetPosAndRot(Transform pony, Transform spawnPoint)
	{
		//disable the nav mesh agent and set the position and the rotation
		NavMeshAgent agent = pony.gameObject.GetComponent<NavMeshAgent>();
		
		agent.Stop(true);
		agent.updatePosition = false;
		agent.updateRotation = false;
		agent.enabled = false;
		
		pony.position = spawnPoint.position;
		pony.eulerAngles = spawnPoint.eulerAngles;
		
		//enable the agent
		agent.enabled = true;
		agent.updatePosition = true;
		agent.updateRotation = true;
	}
}
