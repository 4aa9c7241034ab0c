using UnityEngine;

/// <summary>
/// Makes the attached position tween use NGUI's bounce-in easing.
/// </summary>
public class BounceRunner : MonoBehaviour {

	void Start () {	
		GetComponent<TweenPosition>().method = UITweener.Method.BounceIn;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
