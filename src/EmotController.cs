/*
 * Shows an emote texture on this object's renderer. Talk(true) makes Update cycle through the
 * emotsTalk frames; the other methods set one fixed texture from emots, emotPresent or toys, and
 * show or hide the renderer.
 */
using UnityEngine;

public class EmotController : MonoBehaviour {
	public Texture2D[] emots;
	public Texture2D[] emotsTalk;
	public Texture2D emotPresent;
	public Texture2D[] toys;
	
	public bool talk = false;
	private int talkIndex = 0;
	public float talkInterval = 0.33f;
	
	void Start () {
	
	}

	void Update () {
		if(talk){
			// The frame comes from global time: with interval 0.33, Time.time 1.0 gives 3.03, so
			// frame 3 modulo the frame count.
			float newIndex = Time.time / talkInterval;
			talkIndex = ((int)newIndex) % emotsTalk.Length;
			renderer.material.mainTexture = emotsTalk[talkIndex];
		}
	}
	
	public void ShowEmot(){
		renderer.enabled = true;
	}
	
	public void HideEmot(){
		renderer.enabled = false;
	}
	
	public void Talk(bool state){
		talkIndex = 0;
		talk = state;
	}
	
	public void ShowReaction(int emot){
		Talk(false);
		renderer.material.mainTexture = emots[emot];
	}
	
	public void ShowPresent(){
		ShowEmot();
		renderer.material.mainTexture = emotPresent;
	}
	
	public void ShowToy(int id){
		ShowEmot();
		// Toy ids start at 20, so id 20 uses toys[0].
		renderer.material.mainTexture = toys[id-20];
	}
}
