/*
 * Runs the swap puzzle: the first tile clicked is highlighted and the second swaps sprites with
 * it. After each swap, the puzzle is solved when every tile's sprite name equals its object name.
 * Until the game ends, the score tracks the seconds left.
 */
using UnityEngine;

public class ReplaceCards : MonoBehaviour {
	public static ReplaceCards instance;
	public int pointsForTime;
	public int count;
	public int multiwitamina;
	public GameObject first;
	public GameObject second;
	public GameObject parent;

	private string firstSprite;

	void Awake () {
		instance = this;
	}
	
	void Update () {
		// Points are recomputed every frame from the seconds left until the game ends.
		if (!MinigameManager.instance.isGameOver) {
			// For example, 40 seconds left with pointsForTime 5 gives 200.
			MinigameManager.instance.points = MinigameTimeManager.instance.GetTime() * pointsForTime;
		}
	}

	public void addCard() {
		count++;
		if (count == 1) {
			first = UIButton.current.gameObject;
			first.GetComponent<PuzzleItemController>().Select(true);
			AudioSource.PlayClipAtPoint(SoundManager.instance.firstClick, Vector3.zero);
		} else if (count == 2) {
			first.GetComponent<PuzzleItemController>().Select(false);
			second = UIButton.current.gameObject;
			// Clicking the highlighted tile again only deselects it; tile names are distinct.
			if (first.name != second.name) {
				AudioSource.PlayClipAtPoint(SoundManager.instance.movePuzzle, Vector3.zero);
				firstSprite = first.GetComponent<UIButton>().normalSprite;
				first.GetComponent<PuzzleItemController>().SetSprite(second.GetComponent<UIButton>().normalSprite);
				second.GetComponent<PuzzleItemController>().SetSprite(firstSprite);
				checkCards();
			}
			else {
				AudioSource.PlayClipAtPoint(SoundManager.instance.firstClick, Vector3.zero);
			}
			count = 0;
		}
	}
	
	public void checkCards () {
		int tileCount = parent.transform.childCount;
		int matched = 0;
		for (int i = 0; i < tileCount; i++) {
			string obj = parent.transform.GetChild(i).name;
			string card = parent.transform.GetChild(i).GetComponent<UIButton>().normalSprite;
			if (obj.Equals(card)) {
				matched++;
			}
			if(matched == tileCount) {
				// This is only true at the last tile; the multiplied score sticks because Update
				// stops recomputing once Victory sets isGameOver.
				MinigameManager.instance.points *= multiwitamina;
				MinigameManager.instance.Victory();
			}
		}
	}
}
