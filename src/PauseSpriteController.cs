using UnityEngine;

public class PauseSpriteController : MonoBehaviour {

	public string pauseSprite;
	public string playSprite;

	UISprite sprite;

	// Use this for initialization
	void Start () {
		sprite = GetComponent<UISprite> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Paused shows the play image; the name is reassigned only when it differs from the
		// target.
		if (MinigameTimeManager.instance.pause && sprite.spriteName != playSprite) {
			sprite.spriteName = playSprite;
		} else if (!MinigameTimeManager.instance.pause && sprite.spriteName != pauseSprite) {
			sprite.spriteName = pauseSprite;
		}
	}
}
