/*
 * Runs the memory game's pair checking. StartPlay keeps input off for startDelay, then reverses
 * every card's tween. Each click goes through addCard: the first card loses its collider, and the
 * second blocks UI input and compares Reverse sprites. On a miss, both cards flip back after time
 * seconds. ShowPoints scores a pair, and Update wins once points reach maxPoints, adding the
 * seconds left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowCards : MonoBehaviour {
	public static ShowCards instance;
	public int count;
	public GameObject first;
	public GameObject second;
	public float startDelay = 2f;
	public float time = 1f;
	public float timeGames = 5f;
	private bool start = true;
	public GameObject container;
	public int maxPoints;
	public int pointsPair;
	private bool pair;

	void Awake () {
		instance = this;
	}

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// With seconds left, the bonus lifts points past maxPoints; at zero the check repeats each
		// frame and Victory's guard stops a second run.
		if (MinigameManager.instance.points == maxPoints) {
			
			MinigameManager.instance.points += MinigameTimeManager.instance.GetTime();
			MinigameManager.instance.Victory();
			
		}
	}

	public void addCard() {
		count++;
		
		AudioSource.PlayClipAtPoint(SoundManager.instance.clickMemory, Vector3.zero);

		if (count == 1) {
			first = UIButton.current.gameObject;
			// Without its collider, the first card can't also be clicked as the second.
			first.GetComponent<BoxCollider>().enabled = false;
		} else if (count == 2) {
			// Input stays blocked while the pair is judged; a pair reopens it in ShowPoints once
			// its flip ends, a miss only after timeCards flips both back.
			MinigameManager.instance.UIInputEnabled(false);
			second = UIButton.current.gameObject;
			second.GetComponent<BoxCollider>().enabled = false;
						
			// ChangeNameCards gives both copies of a face the same Reverse sprite name.
			if (first.transform.FindChild("Reverse").GetComponent<UISprite> ().spriteName == second.transform.FindChild("Reverse").GetComponent<UISprite> ().spriteName) {
				AudioSource.PlayClipAtPoint(SoundManager.instance.matchMemory, Vector3.zero);
				pair = true;
			}
			else {	
				pair = false;
				AudioSource.PlayClipAtPoint(SoundManager.instance.badMemory, Vector3.zero);
				StartCoroutine("timeCards");
			}
		}
	}

	IEnumerator timeCards () {
		// WaitForSeconds uses scaled time, so a pause also holds the flip-back.
		yield return new WaitForSeconds (time);
		count = 0;
		first.GetComponent<UITweener>().PlayReverse();
		first.GetComponent<BoxCollider>().enabled = true;
		second.GetComponent<UITweener>().PlayReverse();
		second.GetComponent<BoxCollider>().enabled = true;
		MinigameManager.instance.UIInputEnabled(true);
	}

	IEnumerator timeStart (float delay) {
		MinigameManager.instance.UIInputEnabled(false);
		yield return new WaitForSeconds (delay);
		for (int i = 0; i < container.transform.childCount; i++) {
			container.transform.GetChild(i).GetComponent<UITweener>().PlayReverse();
		}
		MinigameManager.instance.UIInputEnabled(true);
		start = false;
	}

	/// <summary>
	/// Runs at the end of each flip tween; only a matched pair resets count and reopens input
	/// here, while a miss does both in timeCards.
	/// </summary>
	public void ShowPoints () {
		if (pair) {
			first.transform.Find("Label").GetComponent<UILabel>().enabled = true;
			second.transform.Find("Label").GetComponent<UILabel>().enabled = true;
			first.transform.Find ("Label").GetComponent<TweenPosition> ().PlayForward ();
			second.transform.Find("Label").GetComponent<TweenPosition>().PlayForward();
			first.transform.Find ("Label").GetComponent<TweenAlpha> ().PlayForward ();
			second.transform.Find("Label").GetComponent<TweenAlpha>().PlayForward();
			count = 0;
			MinigameManager.instance.UIInputEnabled(true);
			MinigameManager.instance.points += pointsPair;
		}
		// Every card's tween end calls ShowPoints, including reverse plays; clearing pair makes
		// only the first call after a match score.
		pair = false;
	}
	
	public void StartPlay () {
		StartCoroutine(timeStart(startDelay));
	}
}
