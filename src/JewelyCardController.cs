using UnityEngine;

public class JewelyCardController : MonoBehaviour {

	public int x;
	public int y;
	public int nr;

	void Start () {
		// EventDelegate looks up "MoveItem" by its name, so renaming that method breaks the click.
		GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(JewelsCardCreate.instance, "MoveItem"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}



}
