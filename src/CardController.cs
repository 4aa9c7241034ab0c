/*
 * Hooks this card into ShowCards: a click calls addCard, each end of its rotation tween calls
 * ShowPoints, and destroyLabel removes the finished tween's object.
 */
using UnityEngine;

public class CardController : MonoBehaviour {
	void Start () {
		GetComponent<UIButton>().onClick.Add(new EventDelegate(ShowCards.instance, "addCard"));
		GetComponent<TweenRotation>().onFinished.Add(new EventDelegate(ShowCards.instance, "ShowPoints"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void destroyLabel() {
		if(UITweener.current) Destroy(UITweener.current.gameObject);
	}
}
