/*
 * Applies a Pony record's appearance to one scene model and switches that model's preview camera.
 * SetPonyLook reads the PonyAILookController on the pony object and activates or hides its child
 * parts by index. It then assigns textures from the three texture arrays and colors from the
 * record. A value of -1 for blanket, cilia, glasses or tattoo hides that part. Awake must run
 * first, because it stores the singleton and finds the child named Camera that IsActive toggles.
 */
using UnityEngine;

public class PonyLookManager : MonoBehaviour {

	public static PonyLookManager instance;
	
	public GameObject pony;
	
	public Texture2D[] furTextures;
	public Texture2D[] blanketTextures;
	public Texture2D[] tattooTextures;
	
	private GameObject myCamera;

	// Use this for initialization
	void Awake () 
	{
		instance = this;
		myCamera = transform.FindChild("Camera").gameObject;
	}
	
	// Use this for initialization
	void Start () 
	{
		 
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void SetPonyLook(Pony p)
	{
		PonyAILookController ponyCtrl = pony.GetComponent<PonyAILookController>();
		
		// Index -1 hides the blanket; any other value shows it and also picks its texture from
		// blanketTextures.
		if(p.blanket == -1)
		{
			ponyCtrl.blanket.gameObject.SetActive(false);
		}
		else
		{
			ponyCtrl.blanket.gameObject.SetActive(true);
			ponyCtrl.blanket.renderer.material.mainTexture = blanketTextures[p.blanket];
		}
		
		if(p.cilia == -1)
		{
			ponyCtrl.cilia.gameObject.SetActive(false);
		}
		else
		{
			ponyCtrl.cilia.gameObject.SetActive(true);
		}
		
		if(p.glasses == -1)
		{
			for(int i=0; i<ponyCtrl.glasses.Length; i++)
			{
				ponyCtrl.glasses[i].gameObject.SetActive(false);
			}
		}
		else
		{
			for(int i=0; i<ponyCtrl.glasses.Length; i++)
			{
				if(i!=p.glasses)
					ponyCtrl.glasses[i].gameObject.SetActive(false);
				else
					ponyCtrl.glasses[i].gameObject.SetActive(true);
			}
		}
	
		// Hair and tail have no -1 case: only the child whose index equals the record value stays
		// active, and the color assignments below index the same value directly, so it must be a
		// valid index.
		for(int i=0; i<ponyCtrl.hairs.Length; i++)
		{
			if(i!=p.hair)
			{
				ponyCtrl.hairs[i].gameObject.SetActive(false);
			}
			else
			{
				ponyCtrl.hairs[i].gameObject.SetActive(true);
			}
		}
		
		for(int i=0; i<ponyCtrl.tails.Length; i++)
		{
			if(i!=p.tail)
			{
				ponyCtrl.tails[i].gameObject.SetActive(false);
			}
			else
			{
				ponyCtrl.tails[i].gameObject.SetActive(true);
			}
		}
		
		if(p.tattoo == -1)
		{
			ponyCtrl.tattoo.gameObject.SetActive(false);
		}
		else
		{
			ponyCtrl.tattoo.gameObject.SetActive(true);
			ponyCtrl.tattoo.renderer.material.mainTexture = tattooTextures[p.tattoo];
		}
		
		// The fur texture is chosen by sex, so sex 1 uses furTextures[1], and the fur color then
		// tints it.
		ponyCtrl.fur.renderer.material.mainTexture = furTextures[p.sex];
		ponyCtrl.fur.renderer.material.color = p.furColor;
		
		ponyCtrl.hairs[p.hair].renderer.material.color = p.hairColor;
		ponyCtrl.tails[p.tail].renderer.material.color = p.tailColor;
		
		// Glasses are colored only when a pair was selected, because -1 cannot index the array.
		if(p.glasses != -1)
			ponyCtrl.glasses[p.glasses].renderer.material.color = p.glassesColor;
	}
	
	public void IsActive(bool state)
	{
		myCamera.SetActive(state);
	}
}
