/*
 * Runs the active pony's toy action: it locks the menu hotkey, starts the TOY action on the pony's
 * movement controller, and shows a dialog bubble with sound and, for some toy ids, a prop.
 * EndPlayWithToy undoes the same steps.
 */
using UnityEngine;

public class PlayToyManager : MonoBehaviour 
{
	#region STATIC FIELDS
	public static PlayToyManager instance;
	#endregion
	public bool playing;
	public GameObject[] balls;
	public GameObject[] fireworks;
	public DialogBubbleController ponyDialogBubble;
	private PonyMovementController pmc;
	private GameObject toyGo;
	
	#region INITIALIZERS
	void Awake ( ) {
		instance = this;
	}
	
	void Start ( ) {
		
	}
	
	void Update ( ) {
		
	}
	#endregion

	public void PlayWithToy ( int id ) {
		HotKeyManager.instance.SwitchKeyState ( "menu", true );
		playing = true;
		// The active pony is the entry in CharactersManager's characters at the saved activePony
		// index.
		pmc = CharactersManager.instance.characters[DataManager.instance.gc.info.activePony].GetComponent<PonyMovementController> ( );
		pmc.StartActionObject ( PWGlobal.ActionType.TOY );
        ponyDialogBubble.pony = pmc.transform;
		ponyDialogBubble.ShowDialogBubble ( true, "toy", id );
		ShowToy(id, pmc.transform);
        ponyDialogBubble.audio.Play();
	}
	
	public void EndPlayWithToy ( ) {	
		// The controller is held only between PlayWithToy and this call, so a repeated end skips
		// the action and audio steps.
		if ( pmc ) {
			pmc.EndActionObject ( );
			pmc = null;
            ponyDialogBubble.audio.Stop();
		}
		playing = false;
		HotKeyManager.instance.EnableAllKeys ( );
	}

	public void ShowToy ( int id, Transform pony ) {
		// Only these two ids spawn a prop, a random ball or firework. It is parented to the pony
		// one unit ahead on its local z axis. Any other id shows no prop.
		if ( id == 32 ) {
			toyGo = (GameObject)Instantiate(balls[Random.Range(0,balls.Length)]);
			toyGo.transform.parent = pony;	
			toyGo.transform.localPosition = new Vector3(0.0f, 0.0f, 1.0f);
		}
		else if( id == 39 ) {
            toyGo = (GameObject)Instantiate(fireworks[Random.Range(0, fireworks.Length)]);
			toyGo.transform.parent = pony;	
			toyGo.transform.localPosition = new Vector3(0.0f, 0.0f, 1.0f);
		}
    }
}
