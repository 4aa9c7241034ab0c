/*
 * Shows colliderSprite on the SpriteRenderer, then restores first after 0.3 seconds of scaled
 * time, so the revert waits while timeScale is 0.
 */
using UnityEngine;
using System.Collections;

public class ChangeSpritesRunner : MonoBehaviour {
	public Sprite first;
	public Sprite colliderSprite;
	
	void Start () {
		
	}

	void Update () {
		
	}

	public void ChangeSprites () {
		GetComponent<SpriteRenderer>().sprite = colliderSprite;
		StartCoroutine("time");
	}

	IEnumerator time () {
		yield return new WaitForSeconds(0.3f);
		GetComponent<SpriteRenderer>().sprite = first;
	}
}
