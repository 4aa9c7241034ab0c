/*
 * Manages the side list for switching the controlled pony. Update shows the list button only when
 * more than one character exists. TooglePonyList slides the list, and OnTweenFinished rebuilds it
 * from the saved ponies once it has opened. ChangePony moves control, audio and cameras to the
 * chosen pony and refreshes the interface.
 */
using UnityEngine;

public class PonyListManager : MonoBehaviour 
{
	#region STATIC FIELDS
	public static PonyListManager instance;
	#endregion
	public bool ponyList;
	public GameObject ponyListButton;
	public TweenPosition ponyListTween;
	public GameObject ponyListContent;
	public UIGrid ponyListGrid;
	public GameObject ponyListItemPrefab;
	public CameraFollow cameraFollow;
	public CameraController cameraController;
	private bool tweening;
	private bool ponySet;
	
	#region INITIALIZERS
	void Awake ( ) {
		instance = this;
	}
	
	void Start ( ) {
		
	}
	
	void Update ( ) {
		// UPDATE PONY LIST
		if ( CharactersManager.instance && CharactersManager.instance.characters.Length > 1 && !ponyListButton.activeInHierarchy ) {
			ponyListButton.SetActive ( true );
		} else if ( CharactersManager.instance && CharactersManager.instance.characters.Length <= 1 && ponyListButton.activeInHierarchy ) {
			ponyListButton.SetActive ( false );
		}
	}
	#endregion
	
	// COLLECTIONS
	public void InitPonyList ( ) {
		if ( ponyListGrid.transform.childCount > 0 ) {
			for ( int i=0; i<ponyListGrid.transform.childCount; i++ ) {
				// Destroy takes effect at the end of the frame, so childCount stays fixed while
				// this loop runs.
				Destroy ( ponyListGrid.transform.GetChild ( i ).gameObject );
			}
		}
		for ( int i=0; i<DataManager.instance.gc.ponies.Length; i++ ) {
			GameObject go = NGUITools.AddChild ( ponyListGrid.gameObject, ponyListItemPrefab );
			// Each item is named by its pony index, which ChangePony parses back.
			go.name = i.ToString ( );
			if ( i == DataManager.instance.gc.info.activePony ) {
				go.GetComponent<UIToggle> ( ).value = true;
			}
			// The first checked notification after the list opens only sets ponySet, so the
			// pre-checked active pony item does not trigger a switch. Later selections do.
			go.GetComponent<UIToggle> ( ).onChange.Add ( new EventDelegate ( instance, "ChangePony" ) );
			go.GetComponentInChildren<UILabel> ( ).text = DataManager.instance.gc.ponies[i].name;
		}
		ponyListGrid.repositionNow = true;
	}
	
	public void TooglePonyList ( ) {
		if ( !tweening ) {
			// Closing hides the content at once and clears ponySet for the next opening.
			if ( ponyList ) {
				ponyListContent.SetActive ( false );
				ponySet = false;
			}
			ponyList = !ponyList;
			// This blocks further toggles until OnTweenFinished clears the flag.
			tweening = !tweening;
			ponyListTween.Toggle ( );
		}
	}
	
	public void ChangePony ( ) {
		if ( UIToggle.current.value ) {
			if ( ponySet ) {
				int id = int.Parse( UIToggle.current.name );
				// Only the chosen pony keeps movement enabled. The other ponies are stopped if
				// they are active, then disabled.
				for ( int i=0; i<CharactersManager.instance.characters.Length; i++ ) {
					if ( i == id ) {
						CharactersManager.instance.characters[ i ].GetComponent<PonyMovementController> ( ).enabled = true;
					} else {
						if ( CharactersManager.instance.characters[ i ].activeInHierarchy ) {
							CharactersManager.instance.characters[ i ].GetComponent<PonyMovementController> ( ).StopMove ( );
						}							
						CharactersManager.instance.characters[ i ].GetComponent<PonyMovementController> ( ).enabled = false;
					}
				}
				// Every listener is turned off first, so exactly one AudioListener, the chosen
				// pony's, ends up enabled.
				for ( int i=0; i<CharactersManager.instance.characters.Length; i++ ) {
					CharactersManager.instance.characters[ i ].GetComponent<AudioListener> ( ).enabled = false;
				}
				CharactersManager.instance.characters[ id ].GetComponent<AudioListener> ( ).enabled = true;
				cameraFollow.targetTransform = CharactersManager.instance.characters[ id ].transform;
				cameraController.target = CharactersManager.instance.characters[ id ];
				// activePony must be saved before InitiateInterface so the interface is rebuilt
				// for the new pony.
				DataManager.instance.gc.info.activePony = id;
				InterfaceManager.instance.InitiateInterface ( );
				InterfaceManager.instance.HideActiveWindow ( );
				//MENAGE EVENTS
				ActionsManager.instance.PonySwitched ( );
				PonyLookManager.instance.IsActive( true );
				StartCoroutine(LocationManager.instance.WaitAndDisablePonyPortrait ( ));
			}
            ponySet = true;
		}
	}
	
	#region NOTIFICATIONS
	public void OnTweenFinished() {
        if(ponyList) {
            ponyListContent.SetActive(true);
            // The list is rebuilt every time it finishes opening, and it appears only then.
            InitPonyList();
        }   
        tweening = false;
    }
	#endregion
}
