using UnityEngine;

public class JewelyPoints : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Meant to be called when the points label animation finishes.
	/// </summary>
	public void DestroyPoints(){
		Destroy(gameObject);
	}
}
