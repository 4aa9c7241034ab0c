/*
 * Dresses the AI ponies in the current scene from saved per-location data. SetPoniesLook picks the
 * data array whose location name matches the loaded level. For each scene pony at index i, it then
 * applies the look and name label stored at the same index of that array. Parts that the data does
 * not select are destroyed rather than hidden. Awake publishes the component through the static
 * instance.
 */
using UnityEngine;

public class AIManager : MonoBehaviour {
	
	public static AIManager instance;
	
	public GameObject[] aiPonies;
	
	public Texture2D[] furTextures;
	public Texture2D[] blanketTextures;
	public Texture2D[] tattooTextures;
	
	/// <summary>
	/// Chosen per scene by SetPoniesLook. Entry i describes aiPonies[i], so the array needs at
	/// least as many entries as aiPonies.
	/// </summary>
	private PonyAI[] aiPoniesData;
	
	void Awake () {
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void SetPoniesLook(){

		if(Application.loadedLevelName == PWGlobal.Location["CITY"]){
			aiPoniesData = DataManager.instance.gc.poniesAI.poniesAICity;
		}else if(Application.loadedLevelName == PWGlobal.Location["PARK"]){
			aiPoniesData = DataManager.instance.gc.poniesAI.poniesAIPark;
		}else if(Application.loadedLevelName == PWGlobal.Location["EC"]){
			aiPoniesData = DataManager.instance.gc.poniesAI.poniesAIEntCenter;
		}else if(Application.loadedLevelName == PWGlobal.Location["PONDS"]){
			aiPoniesData = DataManager.instance.gc.poniesAI.poniesAIPonds;
		}else if(Application.loadedLevelName == PWGlobal.Location["FOREST"]){
			aiPoniesData = DataManager.instance.gc.poniesAI.poniesAIForest;
		}
		for(int i=0;i<aiPonies.Length;i++){
			SetPonyLook(i);
			SetPonyInfo(i);
		}
	}
	
	/// <summary>
	/// A value of -1 for blanket, cilia, tattoo or glasses removes that part. For glasses, hairs
	/// and tails, every variant except the chosen index is destroyed; for example, hair 1 with
	/// three hair objects keeps only hairs[1]. Colours are set last, on the kept objects.
	/// </summary>
	private void SetPonyLook(int i){
		PonyAILookController lookController = aiPonies[i].GetComponent<PonyAILookController>();
		
		if(aiPoniesData[i].blanket == -1){
			Destroy (lookController.blanket.gameObject);
		}else{
			lookController.blanket.renderer.material.mainTexture = blanketTextures[aiPoniesData[i].blanket];
		}
		
		if(aiPoniesData[i].cilia == -1){
			Destroy (lookController.cilia.gameObject);
		}
		
		if(aiPoniesData[i].glasses == -1){
			for(int k=0;k<lookController.glasses.Length;k++){
				Destroy(lookController.glasses[k].gameObject);
			}
		}else{
			for(int k=0;k<lookController.glasses.Length;k++){
				if(k!=aiPoniesData[i].glasses){
					Destroy (lookController.glasses[k].gameObject);
				}
			}
		}
		
		for(int k=0;k<lookController.hairs.Length;k++){
			if(k!=aiPoniesData[i].hair){
				Destroy(lookController.hairs[k].gameObject);
			}
		}
		
		for(int k=0;k<lookController.tails.Length;k++){
			if(k!=aiPoniesData[i].tail){
				Destroy(lookController.tails[k].gameObject);
			}
		}
		
		if(aiPoniesData[i].tattoo == -1){
			Destroy(lookController.tattoo.gameObject);	
		}else{
			lookController.tattoo.renderer.material.mainTexture = tattooTextures[aiPoniesData[i].tattoo];	
		}
		
		// The sex value doubles as the index into furTextures.
		lookController.fur.renderer.material.mainTexture = furTextures[aiPoniesData[i].sex];
		lookController.fur.renderer.material.color = aiPoniesData[i].furColor;
		lookController.hairs[aiPoniesData[i].hair].renderer.material.color = aiPoniesData[i].hairColor;
		lookController.tails[aiPoniesData[i].tail].renderer.material.color = aiPoniesData[i].tailColor;
		if(aiPoniesData[i].glasses != -1){
			lookController.glasses[aiPoniesData[i].glasses].renderer.material.color = aiPoniesData[i].glassesColor;
		}
	}
	
	public void SetPonyInfo(int i){
		PonyAIInfo info = aiPonies[i].GetComponent<PonyAIInfo>();
		info.indexInArray = i;
		info.SetText(aiPoniesData[i].name,aiPoniesData[i].sex);
		
	}
}
