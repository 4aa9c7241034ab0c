/*
 * Places a pony at the spawn point of the teleport controller that matches the last minigame saved
 * in the game info. Awake publishes the single instance so other scripts can call
 * SetPonySpawnPoint, which picks a controller and hands the move to SetPosAndRot.
 */
using UnityEngine;

public class MinigameTeleportsManager : MonoBehaviour 
{
	#region STATIC FIELDS
	public static MinigameTeleportsManager instance;
	#endregion
	public ECTeleportController[] teleportControllers;
	private void Awake ( ) {
		instance = this;
    }
	
	private void Update ( ) {

    }

    public void SetPonySpawnPoint(Transform pony)
    {
        // The teleportControllers array must follow this order: memory 0, puzzle 1, maze 2, runner
        // 3, jewels 4. If the saved value matches none of these, the pony is not moved.
        string lastMinigame = DataManager.instance.gc.info.lastMinigame;
        if (lastMinigame == PWGlobal.Minigame["MEMORY"])
        {
            SetPosAndRot(pony, teleportControllers[0].spawnPoint);
        }
        else if (lastMinigame == PWGlobal.Minigame["PUZZLE"])
        {
            SetPosAndRot(pony, teleportControllers[1].spawnPoint);
        }
        else if (lastMinigame == PWGlobal.Minigame["MAZE"])
        {
            SetPosAndRot(pony, teleportControllers[2].spawnPoint);
        }
        else if (lastMinigame == PWGlobal.Minigame["RUNNER"])
        {
            SetPosAndRot(pony, teleportControllers[3].spawnPoint);
        }
        else if (lastMinigame == PWGlobal.Minigame["JEWELS"])
        {
            SetPosAndRot(pony, teleportControllers[4].spawnPoint);
        }
    }

    private void SetPosAndRot(Transform pony,Transform spawnPoint)
    {
        // The pony must carry a NavMeshAgent. The agent is stopped and disabled so that it cannot
        // overwrite the position and rotation written below.
        NavMeshAgent agent = pony.gameObject.GetComponent<NavMeshAgent>();
        agent.Stop(true);
        agent.updatePosition = false;
        agent.updateRotation = false;

        agent.enabled = false;

        pony.position = spawnPoint.position;
        pony.eulerAngles = spawnPoint.eulerAngles;

        // The agent is enabled again only after the transform is set, so it resumes from the spawn
        // point and not from its old spot.
        agent.enabled = true;
        agent.updatePosition = true;
        agent.updateRotation = true;
    }
}
