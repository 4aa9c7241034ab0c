/*
 * A rocket rises along its local up axis at 3 units per second until its local y reaches distance.
 * It then hides itself and its sparks, activates the fireworks object and destroys itself after
 * lifeTime seconds.
 */
using UnityEngine;
using System.Collections;

public class FireworksController : MonoBehaviour {
	public float distance;
	public float lifeTime;
	public Transform fireworks;
	public Transform sparks;
	
	private bool end = true;
	
	void Start () {
		Reset();
	}

	void Update () {
		if(!end){
			if(transform.localPosition.y < distance){
				transform.Translate(Vector3.up * Time.deltaTime * 3f,Space.Self);
			}
			else{
				renderer.enabled = false;
				sparks.gameObject.SetActive(false);
				StartCoroutine(DetonateFireworks());
				// Setting end stops Update from starting the detonation coroutine again on later
				// frames.
				end = true;
			}
		}
	}
	
	IEnumerator DetonateFireworks(){
		fireworks.gameObject.SetActive(true);
		yield return new WaitForSeconds(lifeTime);
		Destroy(gameObject);
	}
	
	void Reset(){
		end = false;
		sparks.gameObject.SetActive(true);
	}
}
