using UnityEngine;

/// <summary>
/// The minigames' own clips, one of these in every minigame level. The scripts play them with
/// AudioSource.PlayClipAtPoint, so it needs no audio source.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instance;
	
	// Shared: five seconds left.
	public AudioClip time;
	
	// Maze
	public AudioClip moneyMaze;
	public AudioClip clockMaze;
	
	// Puzzle
	public AudioClip firstClick;
	public AudioClip movePuzzle;
	
	// Memory
	public AudioClip clickMemory;
	public AudioClip matchMemory;
	public AudioClip badMemory;
	
	void Awake () {
		instance = this;
	}
}
