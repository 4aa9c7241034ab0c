/*
 * Per-jewel component that stores the jewel's current grid index. In Start it sends the jewel's
 * press and position-tween end events to the board singleton, whose Awake must already have run.
 * It also sets the position tween to bounce in.
 */
using UnityEngine;

public class JewelInfo : MonoBehaviour {
	public Vector2 index;
	public GameObject particle;
	
	/// <summary>
	/// The first call starts the shrink tween and the second, at its end, destroys the object.
	/// </summary>
	bool startScale = false;
	TweenScale scale;
	
	void Awake(){
		scale = GetComponent<TweenScale>();
	}
	
	void Start(){
		GetComponent<UIEventTrigger>().onPress.Add(new EventDelegate(JewelsCardCreate.instance,"PressedItem"));
		GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(JewelsCardCreate.instance,"CheckMove"));
		GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(JewelsCardCreate.instance,"CameraEnabled"));
		
		GetComponent<TweenPosition>().method = UITweener.Method.BounceIn;
	}
	
	public void DestroyObject(){
		
		if(!startScale){
			scale.from = Vector3.one;
			scale.to = Vector3.zero;
			scale.ResetToBeginning();
			scale.PlayForward();
			startScale = true;
		}else{
			// Destroy takes effect at the end of the frame, so the transform can still be read
			// just below to place the effect.
			Destroy(gameObject);
			GameObject effect = (GameObject)Instantiate(particle);
			effect.transform.position = new Vector3(transform.position.x, transform.position.y,0);
		}
		
	}
	
}
