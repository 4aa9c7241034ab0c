/*
 * Applies a generated PonyAI's appearance to the single ponyFriend model. Parts with index -1 are
 * hidden, indexed variants are switched on one at a time, and textures and colors are set on their
 * renderers. IsActive shows or hides the child camera named Camera, which is looked up in Awake.
 */
using UnityEngine;

public class PonyFriendLookManager : MonoBehaviour 
{
	#region STATIC FIELDS
	public static PonyFriendLookManager instance;
	#endregion
	public GameObject ponyFriend;
	public Texture2D[] furTextures;
	public Texture2D[] blanketTextures;
	public Texture2D[] tattooTextures;
	private GameObject myCamera;
	
	#region INITIALIZERS
	void Awake ( ) {
		instance = this;
		myCamera = transform.FindChild("Camera").gameObject;
	}
	
	void Start ( ) {
		
	}
	
	void Update ( ) {
		
	}
	#endregion


	public void SetPonyLook ( PonyAI p ) {
		PonyAILookController ponyLook = ponyFriend.GetComponent<PonyAILookController>();

		// BLANET		
		if ( p.blanket == -1 ) {
			// A blanket of -1 hides the blanket. Any other value picks its texture, so
			// blanketTextures needs an entry for each value the generator can roll.
			ponyLook.blanket.gameObject.SetActive(false);
		} else {
			ponyLook.blanket.gameObject.SetActive(true);
			ponyLook.blanket.renderer.material.mainTexture = blanketTextures[p.blanket];
		}
		// CILIA
		if ( p.cilia == -1 ) {
			ponyLook.cilia.gameObject.SetActive(false);
		} else {
			ponyLook.cilia.gameObject.SetActive(true);
		}
		// GLASSES
		if ( p.glasses == -1 ) {
			for ( int i=0; i<ponyLook.glasses.Length; i++ ) {
				ponyLook.glasses[ i ].gameObject.SetActive ( false );
			}
		} else {
			// Only the glasses variant whose index equals p.glasses stays active.
			for ( int i=0; i<ponyLook.glasses.Length; i++ ) {
				if ( i != p.glasses ) {
					ponyLook.glasses[ i ].gameObject.SetActive ( false );
				} else {
					ponyLook.glasses[ i ].gameObject.SetActive ( true );
				}
			}
		}
		// HAIR
		for ( int i=0; i<ponyLook.hairs.Length; i++ ) {
			// The hair and tail values index the hairs and tails arrays directly, and the same
			// values select the colored renderer below, so both arrays must cover every rolled
			// value.
			if ( i != p.hair ) {
				ponyLook.hairs[ i ].gameObject.SetActive ( false );
			} else {
				ponyLook.hairs[ i ].gameObject.SetActive ( true );
			}
		}
		// TAIL
		for ( int i=0; i<ponyLook.tails.Length; i++ ) {
			if ( i != p.tail ) {
				ponyLook.tails[ i ].gameObject.SetActive ( false );
			} else {
				ponyLook.tails[ i ].gameObject.SetActive ( true );
			}
		}
		// TATTOO
		if ( p.tattoo == -1 ) {
			ponyLook.tattoo.gameObject.SetActive(false);
		} else {
			ponyLook.tattoo.gameObject.SetActive(true);
			ponyLook.tattoo.renderer.material.mainTexture = tattooTextures[p.tattoo];
		}
		
		// FUR
		ponyLook.fur.renderer.material.mainTexture = furTextures[p.sex];
		// FUR COLOR
		ponyLook.fur.renderer.material.color = p.furColor;
		
		// HAIR COLOR
		ponyLook.hairs[p.hair].renderer.material.color = p.hairColor;
		// TAIL COLOR
		ponyLook.tails[p.tail].renderer.material.color = p.tailColor;

		// GLASSES COLOR
		if ( p.glasses != -1 ) {
			// Glasses are colored only when some variant is shown.
			ponyLook.glasses[ p.glasses ].renderer.material.color = p.glassesColor;
		}
	}
	
	public void IsActive ( bool state ) {
		myCamera.SetActive ( state );
	}
}
