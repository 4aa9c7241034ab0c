/*
 * Moves the maze player and exit to grid cells found by object name and reacts to pickups.
 * Reaching the exit adds the seconds left and wins, money adds a point, and a clock adds clockTime
 * seconds.
 */
using UnityEngine;

public class MazePlayerManager : MonoBehaviour {
	public static MazePlayerManager instance;
	public float clockTime;
	public GameObject end;

	void Awake () {
		instance = this;
		end = GameObject.FindGameObjectWithTag ("EndMaze");
	}

	public void SetPlayerPosition(int y){
		// Looks up the cell named "0 <y-1>" and places the player 0.65 right of and below it; each
		// placement costs one point.
		GameObject go = GameObject.Find("0 " + (y-1));
		transform.position = new Vector3(go.transform.position.x + 0.65f, go.transform.position.y - 0.65f, 0f);
		MinigameManager.instance.points--;
	}

	public void SetEndPosition(int x){
		GameObject go = GameObject.Find((x-1) + " 0");
		end.transform.position = new Vector3(go.transform.position.x - 0.65f, go.transform.position.y + 0.65f, 0f);
	}
	
	void OnTriggerEnter2D (Collider2D other) {
		if ( other.gameObject.tag == "EndMaze" ) {	
			MinigameManager.instance.AddPointsForTime();
			MinigameManager.instance.Victory();
		}
		else if ( other.gameObject.tag == "Money" ) {
			MinigameManager.instance.points++;
			AudioSource.PlayClipAtPoint(SoundManager.instance.moneyMaze, Vector3.zero);
			Destroy(other.gameObject);
		}
		else if ( other.gameObject.tag == "Clock" ) {
			Destroy(other.gameObject);
			MinigameTimeManager.instance.AddTime(clockTime);
			// Clearing lastSeconds lets the five-second warning sound again.
			if (MinigameTimeManager.instance.lastSeconds) {
				MinigameTimeManager.instance.lastSeconds = false;
			}
			AudioSource.PlayClipAtPoint(SoundManager.instance.clockMaze, Vector3.zero);
		}
	}
}
