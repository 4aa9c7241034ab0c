using UnityEngine;

/// <summary>
/// Routes each puzzle tile's click to ReplaceCards.addCard.
/// </summary>
public class CardControllerPuzzle : MonoBehaviour {

	void Start () {
		GetComponent<UIButton>().onClick.Add(new EventDelegate(ReplaceCards.instance, "addCard"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
