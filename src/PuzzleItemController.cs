/*
 * Puzzle tile: toggles its selection highlight and keeps the button's normal sprite and card
 * sprite on the same name, which ReplaceCards reads.
 */
using UnityEngine;

public class PuzzleItemController : MonoBehaviour {

	public UISprite selection;
	public UISprite card;
	UIButton button;

	void Start () {
		button = GetComponent<UIButton>();
		Select(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Select (bool selected) {
		selection.enabled = selected;
	}
	
	public void SetSprite (string name) {
		button.normalSprite = name;
		card.spriteName = name;
	}
}
