/*
 * On start, a coroutine plays the pilkaOdbijanie clip, waits duration seconds, stops the clip and
 * destroys this object. PlaySound plays the attached audio source when called.
 */
using UnityEngine;
using System.Collections;

public class BallController : MonoBehaviour {
	public float duration;
	private bool end = false;
	
	void Start () {
		Reset();
	}

	void Update () {
	
	}
	
	void Reset(){
		StartCoroutine(PlayBall());
	}
	
	IEnumerator PlayBall(){
		animation.Play("pilkaOdbijanie");
		yield return new WaitForSeconds(duration);
		animation.Stop("pilkaOdbijanie");
		Destroy(gameObject);
	}
	
	public void PlaySound(){
		audio.Play();
	}
}
