/*
 * Runs the makeover screen for the active pony. It loads the save, copies the pony's stored parts
 * and colours into working fields, and builds a model from the pony's '|'-separated config string.
 * Part changes rewrite that config in ChangeConfig, which rebuilds the model through
 * GenerateCharacter. Colour changes only tint materials found through the key-to-material map
 * built from the config. Update reprices the working values against the saved pony each frame and
 * enables OK only while money covers the price. OK stores the working values, pays and returns to
 * the city; Cancel returns without storing them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MakeoverStudioManager : MonoBehaviour {
	
	public static MakeoverStudioManager instance;
	
	/// <summary>
	/// Set once the first model is built. Until then Update skips pricing and cost keeps its
	/// current value.
	/// </summary>
	public bool characterLoaded = false; 
	/// <summary>
	/// Name of the last toggle switched on in OnChangeGeneralOption. It selects which part the
	/// colour and reset handlers act on; for example, glasses colour uses "glassesType".
	/// </summary>
	private string currentOption;
	
	#region pony
	public Pony ponyClass;
	public GameObject pony;
	
	private CharacterGenerator generator;
	
	/// <summary>
	/// Maps a config key such as "hair" to a material name. It is rebuilt from the config on each
	/// SetPonyColors call.
	/// </summary>
	private Dictionary<string,string> ponyMaterials;
	
	private Vector3 defaultRotation;
	
	public UIToggle furColorToggle;
	public UILabel moneyLabel;
	
	#endregion
	#region cost
	public int hairCost = 250;
	public int tailCost = 200;
	public int furColorCost = 100;
	public int tailColorCost = 50;
	public int hairColorCost = 50;
	public int glassesColorCost = 30;
	public int tattooCost = 150;
	public int blankietCost = 300;
	public int glassesCost = 100;
	
	/// <summary>
	/// Price of the current edits, rewritten by Cost each frame after loading and charged by
	/// OkButtonClick.
	/// </summary>
	public int cost;
	#endregion
	#region color
	public Color furColor;
	public HSBColor furHSBColor;
	
	public Color hairColor;
	public HSBColor hairHSBColor;
	
	public Color tailColor;
	public HSBColor tailHSBColor;
	
	public Color glassesColor;
	public HSBColor glassesHSBColor;
	#endregion
	#region type
	/// <summary>
	/// Working copies of the saved part indices, where -1 means the part is absent. They differ
	/// from the saved pony only after an edit.
	/// </summary>
	public int fur;
	public int hair;
	public int tail;
	public int blanket;
	public int cilia;
	public int glasses;
	public int tattoo;
	public int eyes;
	public int sex;
	public int occupation;
	#endregion
	
	#region UI
	public GameObject firstPanel;
	public GameObject windowBackground;
	public GameObject colorPicker;
	public GameObject options;
	
	public GameObject hairsRoot;
	public GameObject tailsRoot;
	public GameObject blanketsRoot;
	public GameObject tattoosRoot;
	public GameObject glassesRoot;
	public GameObject resertButtonRoot;
	
	public UIButton okButton;
	#endregion
	#region effects
	public ParticleEmitter loadingParticles;
	public GameObject loadIndicator;
	#endregion
	
	public GameObject[] femaleHairs;
	public GameObject[] maleHairs;
	
	public TweenScale colorPickerTS;
	public TweenScale optionsTS;
	public TweenPosition optionsTP;
	
	public TweenHeight windowTH;
	
	void Awake () {
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		#region ui
		colorPickerTS = colorPicker.GetComponent<TweenScale>();
		optionsTS = options.GetComponent<TweenScale>();
		optionsTP = options.GetComponent<TweenPosition>();
		
		windowTH = windowBackground.GetComponent<TweenHeight>();
		#endregion
		
		// The save must be loaded before InitInterface, which reads the active pony from it.
		DataManager.instance.LoadGame();
		InitInterface();
		
		SceneFadeInOut.instance.FadeToClear("null");
		Screen.showCursor=true;
		
		StartCoroutine(LoadCharacters());
	}
	
	void Update(){
		if (characterLoaded) {
			Cost ();
		}
		// Runs even before loading. Money minus cost below zero, such as 200 money against a 250
		// hair change, disables OK.
		if(DataManager.instance.gc.info.money - cost <0){
			okButton.isEnabled = false;
		}else{
			okButton.isEnabled = true;	
		}
	}
	
	/// <summary>
	/// Hides one hair set depending on sex: sex 0 disables the maleHairs objects, and any other
	/// value disables the femaleHairs ones. The start angle 245 is the same one RotatePonyToOption
	/// uses for fur colour.
	/// </summary>
	public IEnumerator LoadCharacters(){
		ActivateParticles(true);
		
		int activePony = DataManager.instance.gc.info.activePony;
		ponyClass = DataManager.instance.gc.ponies[activePony];
		
		if(ponyClass.sex==0){
			for(int i=0;i<maleHairs.Length;i++){
				maleHairs[i].SetActive(false);
			}
		}else{
			for(int i=0;i<femaleHairs.Length;i++){
				femaleHairs[i].SetActive(false);
			}
		}
		
		yield return StartCoroutine(GenerateCharacter(ponyClass,new Vector3(0, 245, 0)));

	}
	
	/// <summary>
	/// Waits for the generator system, builds a fresh generator from p's config, waits for it, then
	/// replaces any existing model. The new model is coloured and given a collider before it is
	/// marked loaded, so pricing starts only after the first full build. ChangeConfig reruns this
	/// for each part change.
	/// </summary>
	public IEnumerator GenerateCharacter(Pony p,Vector3 rotation){
		
		while(!CharacterGenerator.ReadyToUse){
			yield return 0;
		}
		generator = CharacterGenerator.CreateWithConfig(p.customizedPonyLook);
		yield return StartCoroutine(ConfigReady());
		
		if (pony) {
			Destroy(pony);
		}
		
		pony = generator.Generate();
		pony.tag = "Player";
		pony.transform.localEulerAngles = rotation;
		
		// Colouring needs the model, so it follows Generate.
		SetPonyColors(p);
		
		loadIndicator.SetActive(false);
		ActivateParticles(false);
		
		AddColliderToPony();
		
		characterLoaded = true;
		
	}
	
	private void InitInterface(){
		
		// Working values start equal to the saved pony, so Cost gives 0 until something is edited.
		furColor = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].furColor;
		hairColor = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].hairColor;
		tailColor = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tailColor;
		glassesColor = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].glassesColor;
		
		fur = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].fur;
		hair = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].hair;
		tail = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tail;
		blanket = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].blanket;
		cilia = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].cilia;
		glasses = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].glasses;
		tattoo = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tattoo;
		eyes = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].eyes;
		
		// Starts the screen with the fur colour toggle on.
		furColorToggle.value = true;
	}
	
	public IEnumerator ConfigReady(){
		//wait for generator
		while(!generator.ConfigReady){
			yield return 0;
		}
	}
	
	public void SetPonyColors(Pony p){
		// Only keys present in the config get a colour. For each, the working colour is applied,
		// unless it equals the colour stored in p, in which case p's colour is used.
		CreateMaterialsDictionaryWithParams(p.customizedPonyLook);
		foreach(KeyValuePair<string,string> kvp in ponyMaterials){
			switch(kvp.Key){
				case "hair":
					if(hairColor == p.hairColor){
						SetColorOnPony(kvp.Key,p.hairColor);
					}else{
						SetColorOnPony(kvp.Key,hairColor);
					}
				break;
				case "tail":
					if(tailColor == p.tailColor){
						SetColorOnPony(kvp.Key,p.tailColor);
					}else{
						SetColorOnPony(kvp.Key,tailColor);
					}
				break;
				case "glasses":
					if(glassesColor == p.glassesColor){
						SetColorOnPony(kvp.Key,p.glassesColor);
					}else{
						SetColorOnPony(kvp.Key,glassesColor);
					}
				break;
				case "fur":
					if(furColor == p.furColor){
						SetColorOnPony(kvp.Key,p.furColor);
					}else{
						SetColorOnPony(kvp.Key,furColor);
					}
					break;
				}
			}
	}
	
	/// <summary>
	/// Skips part 0 and reads the rest as key-value pairs. Example: "base|hair|mA|tail|mB" splits
	/// into five parts; ii=1 adds hair→mA, ii=2 is skipped, ii=3 adds tail→mB. A repeated key makes
	/// Dictionary.Add throw. A trailing key without a value is dropped, because the loop stops
	/// before the last part.
	/// </summary>
	private void CreateMaterialsDictionaryWithParams(string generatorConfig){
		ponyMaterials = new Dictionary<string, string> ();
		string[] parts = generatorConfig.Split ('|');
		for (int ii = 1; ii < parts.Length-1; ii ++) {
			if (ii % 2 != 0){
				string key = parts [ii];
				string value = parts [ii + 1];
				ponyMaterials.Add(key,value);
			}
		}
	}
	
	/// <summary>
	/// Tints every material on the model's renderer whose name is the mapped material name followed
	/// by " (Instance) (Instance)". It does nothing when there is no model or the key is not in the
	/// map.
	/// </summary>
	private void SetColorOnPony(string partOfPony, Color color){
		if(pony){
			if (ponyMaterials.ContainsKey (partOfPony)) {
				foreach(Material m in pony.renderer.materials){
					if(m.name == ponyMaterials[partOfPony]+" (Instance) (Instance)"){
						m.color = color;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Applies a picked colour to the part chosen by currentOption and stores it as the working
	/// colour. Options without a colour, such as blanketType, ignore it.
	/// </summary>
	public void OnChangeColor(Color color){
		if(pony){
			switch(currentOption){
				case "tailColor":
					SetColorOnPony("tail",color);
					tailColor = color;
					break;
				case "hairColor":
					SetColorOnPony("hair",color);
					hairColor = color;
					break;
				case "furColor":
					// Fur saturation is forced to 0.45 before converting back, so every fur colour
					// picked here shares that saturation. This local hides the furHSBColor field.
					HSBColor furHSBColor = new HSBColor(color);
					furHSBColor.s = 0.45f;
					color = furHSBColor.ToColor();
					SetColorOnPony("fur",color);
					furColor = color;
					break;
				case "glassesType":
					SetColorOnPony("glasses",color);
					glassesColor = color;
				break;
			}
		}
	}
	
	/// <summary>
	/// Writes emit only when it differs from the requested state.
	/// </summary>
	public void ActivateParticles(bool state){
		if(loadingParticles.emit!=state){
			loadingParticles.emit = state;
		}
	}
	
	/// <summary>
	/// Adds a capsule centred 0.6 up, with radius 0.6 and height 1.4, to the newly generated model.
	/// Each rebuild makes a new model, so each gets its own collider.
	/// </summary>
	private void AddColliderToPony(){
		pony.AddComponent<CapsuleCollider>();
		CapsuleCollider capsule = (CapsuleCollider)pony.collider;
		capsule.center = new Vector3(0,0.6f,0);
		capsule.radius = 0.6f;
		capsule.height = 1.4f;
	}
	
	/// <summary>
	/// Turns the model to face the edited part with an iTween ease-out over 1.5 seconds. An option
	/// not listed leaves out the rotation key.
	/// </summary>
	private void RotatePonyToOption(string option){
		Hashtable hash = new Hashtable();
		hash.Add("easeType",iTween.EaseType.easeOutExpo);
		hash.Add("time",1.5f);
		switch(option){
			case "tailColor":
				hash.Add("rotation",new Vector3(0,350,0));
				break;
			case "hairColor":
				hash.Add("rotation",new Vector3(0,350,0));
				break;
			case "furColor":
				hash.Add("rotation",new Vector3(0,245,0));
				break;
			case "blanketType":
				hash.Add("rotation",new Vector3(0,290,0));
				break;
			case "tattooType":
				hash.Add("rotation",new Vector3(0,290,0));
				break;
			case "glassesType":
				hash.Add("rotation",new Vector3(0,203,0));
				break;
		}
		if(pony){
			iTween.RotateTo(pony,hash);
		}
	}
	
	public void OnChangeGeneralOption(){
		// Acts only when a toggle turns on, so switching off the previous toggle does nothing.
		if(UIToggle.current.value){
			switch(UIToggle.current.name){
				case "tailColor":
					colorPickerTS.duration = 0.3f;
					optionsTS.duration = 0.3f;
					optionsTP.duration = 0.3f;
					
					colorPickerTS.PlayReverse();
					optionsTS.PlayForward();
					optionsTP.PlayReverse();
					
					// The direction check picks from and to so that the height tween runs between
					// the sprite's current height and 476, whichever way it last played.
					if(windowTH.direction == AnimationOrTween.Direction.Reverse){
						windowTH.from = windowBackground.GetComponent<UISprite>().height;
						windowTH.to = 476;
						windowTH.PlayForward();
					}else{
						windowTH.from = 476;
						windowTH.to = windowBackground.GetComponent<UISprite>().height;
						windowTH.PlayReverse();
					}
						
					break;
				case "hairColor":
					colorPickerTS.duration = 0.3f;
					optionsTS.duration = 0.3f;
					optionsTP.duration = 0.3f;
					
					colorPickerTS.PlayReverse();
					optionsTS.PlayForward();
					optionsTP.PlayReverse();
					
					if(windowTH.direction == AnimationOrTween.Direction.Reverse){
						windowTH.from = windowBackground.GetComponent<UISprite>().height;
						windowTH.to = 476;
						windowTH.PlayForward();
					}else{
						windowTH.from = 476;
						windowTH.to = windowBackground.GetComponent<UISprite>().height;
						windowTH.PlayReverse();
					}
					break;
				// Fur has no part list, so the window target is 355. The options panel scale also
				// reverses here, with a shorter 0.1 s duration.
				case "furColor":
					colorPickerTS.duration = 0.3f;
					optionsTS.duration = 0.1f;
					optionsTP.duration = 0.3f;
					
					colorPickerTS.PlayReverse();
					optionsTS.PlayReverse();
					optionsTP.PlayReverse();
					
					if(windowTH.direction == AnimationOrTween.Direction.Reverse){
						windowTH.from = windowBackground.GetComponent<UISprite>().height;
						windowTH.to = 355;
						windowTH.PlayForward();
					}else{
						windowTH.from = 355;
						windowTH.to = windowBackground.GetComponent<UISprite>().height;
						windowTH.PlayReverse();
					}
					break;
				// Blanket and tattoo have no colour. Here the colour picker tween plays forward,
				// while the other options play it in reverse, and the window target is 395.
				case "blanketType":
				case "tattooType":
					colorPickerTS.duration = 0.3f;
					optionsTS.duration = 0.3f;
					optionsTP.duration = 0.3f;
					
					colorPickerTS.PlayForward();
					optionsTS.PlayForward();
					optionsTP.PlayForward();
					
					if(windowTH.direction == AnimationOrTween.Direction.Forward){
						windowTH.from = 395;
						windowTH.to = windowBackground.GetComponent<UISprite>().height;
						windowTH.PlayReverse();
					}else{
						windowTH.from = windowBackground.GetComponent<UISprite>().height;
						windowTH.to = 395;
						windowTH.PlayForward();
					}
					break;
				case "glassesType":
					colorPickerTS.duration = 0.3f;
					optionsTS.duration = 0.3f;
					optionsTP.duration = 0.3f;
					
					colorPickerTS.PlayReverse();
					optionsTS.PlayForward();
					optionsTP.PlayReverse();
					
					if(windowTH.direction == AnimationOrTween.Direction.Reverse){
						windowTH.from = windowBackground.GetComponent<UISprite>().height;
						windowTH.to = 476;
						windowTH.PlayForward();
					}else{
						windowTH.from = 476;
						windowTH.to = windowBackground.GetComponent<UISprite>().height;
						windowTH.PlayReverse();
					}
					break;
			}
			// The toggle's name becomes currentOption and drives the slider, the part list and the
			// model turn.
			currentOption = UIToggle.current.name;
			ShowColorOnSlider(currentOption);
			ShowTypeOptions(currentOption);
			RotatePonyToOption(currentOption);
		}
	}
	
	/// <summary>
	/// Sets the slider to the hue component of the working colour for the option; other options
	/// leave the slider alone.
	/// </summary>
	public void ShowColorOnSlider(string option){
		switch(option){
			case "tailColor":
				colorPicker.GetComponentInChildren<UISlider>().value = HSBColor.FromColor(tailColor).h;
				break;
			case "hairColor":
				colorPicker.GetComponentInChildren<UISlider>().value = HSBColor.FromColor(hairColor).h;
				break;
			case "furColor":
				colorPicker.GetComponentInChildren<UISlider>().value = HSBColor.FromColor(furColor).h;
				break;
			case "glassesType":
				colorPicker.GetComponentInChildren<UISlider>().value = HSBColor.FromColor(glassesColor).h;
				break;
		}
	}
	
	/// <summary>
	/// Hides every part list and the reset button, then shows the list for option and ticks the
	/// child named by the working index. For example, tail 2 ticks child "2" and -1 ticks "-1". Fur
	/// colour shows no list and no reset button.
	/// </summary>
	public void ShowTypeOptions(string option){
		hairsRoot.SetActive(false);
		tailsRoot.SetActive(false);
		blanketsRoot.SetActive(false);
		glassesRoot.SetActive(false);
		tattoosRoot.SetActive(false);
		resertButtonRoot.SetActive(false);
		
		switch(option){
			case "hairColor":
				hairsRoot.SetActive(true);
				resertButtonRoot.SetActive(true);
				hairsRoot.transform.Find(hair.ToString()).GetComponent<UIToggle>().value = true;
				break;
			case "tailColor":
				tailsRoot.SetActive(true);
				resertButtonRoot.SetActive(true);
				tailsRoot.transform.Find(tail.ToString()).GetComponent<UIToggle>().value = true;
				break;
			case "blanketType":
				blanketsRoot.SetActive(true);
				resertButtonRoot.SetActive(true);
				blanketsRoot.transform.Find(blanket.ToString()).GetComponent<UIToggle>().value = true;
				break;
			case "tattooType":
				tattoosRoot.SetActive(true);
				resertButtonRoot.SetActive(true);
				tattoosRoot.transform.Find(tattoo.ToString()).GetComponent<UIToggle>().value = true;
				break;
			case "glassesType":
				glassesRoot.SetActive(true);
				resertButtonRoot.SetActive(true);
				glassesRoot.transform.Find(glasses.ToString()).GetComponent<UIToggle>().value = true;
				break;
		}
	}
	
	public void OnChangeDetailOption(){
		if(UIToggle.current.value){
			// Detail toggles are named by part index, so the name parses to the index. A name that
			// is not a number makes int.Parse throw.
			int optionValue = int.Parse(UIToggle.current.name);
			switch(currentOption){
				case "hairColor":
					if(hair!=optionValue && optionValue!=hair){
						// The rebuild started by ChangeConfig colours the new model itself through
						// SetPonyColors in GenerateCharacter.
						ChangeConfig("hair",optionValue);
						hair=optionValue;
						SetColorOnPony("hair",hairColor);
					}
					break;
				case "tailColor":
					if(tail!=optionValue && optionValue!=tail){
						ChangeConfig("tail",optionValue);
						tail=optionValue;
						SetColorOnPony("tail",tailColor);
					}
					break;
				case "blanketType":
					if(blanket!=optionValue && optionValue!=blanket){
						ChangeConfig("blanket",optionValue);
						blanket=optionValue;
					}
					break;
				case "tattooType":
					if(tattoo!=optionValue && optionValue!=tattoo){
						ChangeConfig("tattoo",optionValue);
						tattoo = optionValue;
					}
					break;
				case "glassesType":
					if(glasses!=optionValue && optionValue!=glasses){
						ChangeConfig("glasses",optionValue);
						glasses=optionValue;
						SetColorOnPony("glasses",glassesColor);
					}
				break;
			}
		}
	}
	
	/// <summary>
	/// Adds a part price for each working part that differs from the saved pony and is not -1, so
	/// removing a part is free. It adds a colour price for each colour that CompareColor finds
	/// different; glasses colour counts only while glasses are worn. With default prices, a new
	/// hair and a new fur colour give 250 + 100 = 350. The local total hides the field until the
	/// end, where it is stored and shown.
	/// </summary>
	void Cost(){
		int cost = 0;
		if(hair!= DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].hair && hair!=-1){
			cost+=hairCost;
		}
		if(tail!= DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tail && tail!=-1){
			cost+=tailCost;
		}
		if(blanket!= DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].blanket && blanket!=-1){
			cost+=blankietCost;
		}
		if(glasses!= DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].glasses && glasses!=-1){
			cost+=glassesCost;
		}
		if(tattoo!= DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tattoo && tattoo!=-1){
			cost+=tattooCost;
		}
		if(!CompareColor(furColor, DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].furColor)){
			cost+=furColorCost;
		}
		if(!CompareColor(tailColor,DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tailColor)){
			cost+=tailColorCost;
		}
		if(!CompareColor(hairColor,DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].hairColor)){
			cost+=hairColorCost;
		}
		if(!CompareColor(glassesColor,DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].glassesColor) && glasses != -1){
			cost+=glassesColorCost;
		}
		this.cost = cost;
		moneyLabel.text = this.cost+"";
	}
	
	/// <summary>
	/// Rewrites one "|key|name" segment of the generator's current config and rebuilds the model
	/// from it. Value -1 deletes the segment, if there is one. Otherwise, the element's name is
	/// looked up by index in the sorted element list and either replaces the old segment or is
	/// appended. Example: with no tail segment, tail index 1 named tB appends "|tail|tB".
	/// </summary>
	void ChangeConfig(string element, int value){
		string oldConfig = generator.GetConfig();
		string replace; //stara wartosc do zamiany
		string replacement;
		string newConfig;
		List<CharacterElement> list = CharacterGenerator.sortedElements["pony"][element];
		if(value == -1){
			replace = GetReplacedElementWithValue(element,oldConfig);
			if(replace.Equals(string.Empty)){
				newConfig = oldConfig;
			}else{
				newConfig = oldConfig.Replace(replace,string.Empty);
			}
		}else{
			string nameOfElement = list[value].name;
			string oldValue = GetReplacedElementWithValue(element,oldConfig);
			replacement = "|"+element+"|"+nameOfElement;
			if(oldValue.Equals(string.Empty)){
				newConfig = oldConfig+replacement;
			}else{
				newConfig = oldConfig.Replace(oldValue,replacement);
			}
		}
		generator.PrepareConfig(newConfig);
		// The pony's config is set before GenerateCharacter, which builds a fresh generator from
		// it. The model must already exist, because its rotation is kept for the rebuild.
		ponyClass.customizedPonyLook = newConfig;
		StartCoroutine(GenerateCharacter(ponyClass,pony.transform.localEulerAngles));
	}
	
	/// <summary>
	/// Returns "|element|value" for the first place element appears, or empty if it does not
	/// appear. The value runs from the separator after that match to the next separator or the end.
	/// For example, "base|hair|hA|tail|tB" with "tail" gives "|tail|tB".
	/// </summary>
	string GetReplacedElementWithValue(string element,string config){
		int elementIndex = config.IndexOf(element);
		if(elementIndex == -1){
			return string.Empty;
		}
		int separatorBeforeValue=  config.IndexOf("|",elementIndex);
		int separatorAfterValue = config.IndexOf("|",separatorBeforeValue+1);
		if(separatorAfterValue == -1){
			separatorAfterValue = config.Length;
		}
		string value = config.Substring(separatorBeforeValue+1,separatorAfterValue-separatorBeforeValue-1);
		return "|"+element+"|"+value;
	}
	
	/// <summary>
	/// Copies every working part index and colour into the saved pony; the caller saves the game
	/// afterwards.
	/// </summary>
	void SavePonyData(){
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].blanket = blanket;
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].cilia = cilia;
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].eyes = eyes;
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].fur = fur;
		
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].furColor = furColor;
		
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].glasses = glasses;
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].hair = hair;
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].hairColor = hairColor;
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tail = tail;
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tailColor = tailColor;
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tattoo = tattoo;
		
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].glassesColor = glassesColor;
		
		// Saves the config the generator now holds, so an unfinished rebuild still saves the
		// latest prepared config; before the first load there is none and the saved look stays.
		if(generator != null){
			DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].customizedPonyLook = generator.GetConfig();
		}
	}
	
	/// <summary>
	/// Moves the colour slider back to the hue of the saved colour for currentOption. The working
	/// colour fields are not written here, and these locals hide them.
	/// </summary>
	public void ResertColor(){
		switch(currentOption){
			case "tailColor":
				Color tailColor = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tailColor;
				colorPicker.GetComponentInChildren<UISlider>().value = HSBColor.FromColor(tailColor).h;
				break;
			case "hairColor":
				Color hairColor = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].hairColor;
				colorPicker.GetComponentInChildren<UISlider>().value = HSBColor.FromColor(hairColor).h;
				break;
			case "furColor":
				Color furColor = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].furColor;
				colorPicker.GetComponentInChildren<UISlider>().value = HSBColor.FromColor(furColor).h;
				break;
			case "glassesType":
				Color glassesColor = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].glassesColor;
				colorPicker.GetComponentInChildren<UISlider>().value = HSBColor.FromColor(glassesColor).h;
				break;
		}
	}
	
	/// <summary>
	/// When the saved index for the current part differs, restores it: rebuild, record the index,
	/// tick its toggle, retint. The index is recorded before the toggle is ticked, so if ticking
	/// reaches OnChangeDetailOption, its equality check sees no change.
	/// </summary>
	public void ResertDetail(){
		int option;
		switch(currentOption){
			case "hairColor":
				option = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].hair;
				if(hair!=option){
					ChangeConfig("hair",option);
					hair=option;
					hairsRoot.transform.Find(hair.ToString()).GetComponent<UIToggle>().value = true;
					SetColorOnPony("hair",hairColor);
				}
				break;
			case "tailColor":
				option = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tail;
				if(tail!=option){
					ChangeConfig("tail",option);
					tail=option;
					tailsRoot.transform.Find(tail.ToString()).GetComponent<UIToggle>().value = true;
					SetColorOnPony("tail",tailColor);
				}
				break;
			case "blanketType":
				option = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].blanket;
				if(blanket!=option){
					ChangeConfig("blanket",option);
					blanket=option;
					blanketsRoot.transform.Find(blanket.ToString()).GetComponent<UIToggle>().value = true;
				}
				break;
			case "tattooType":
				option = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tattoo;
				if(tattoo!=option){
					ChangeConfig("tattoo",option);
					tattoo = option;
					tattoosRoot.transform.Find(tattoo.ToString()).GetComponent<UIToggle>().value = true;
				}
				break;
			case "glassesType":
				option = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].glasses;
				if(glasses!=option){
					ChangeConfig("glasses",option);
					glasses=option;
					glassesRoot.transform.Find(glasses.ToString()).GetComponent<UIToggle>().value = true;
					SetColorOnPony("glasses",glassesColor);
					
				}
				break;
		}
	}
	
	/// <summary>
	/// cost is the value from the latest Update. The pony is stored first, then money is reduced by
	/// cost and the game is saved before the city level loads.
	/// </summary>
	public void OkButtonClick(){
		SavePonyData();
		DataManager.instance.gc.info.money-=cost;
		DataManager.instance.gc.info.wasInMakeoverStudio = 1;
		DataManager.instance.SaveGame();
		Application.LoadLevel(PWGlobal.Location["CITY"]);
	}
	
	/// <summary>
	/// Each ChangeConfig starts a rebuild that the level change cuts short; working colours are
	/// left unsaved, so the saved pony keeps its look. Before the first pony is built nothing has
	/// changed, so nothing is rebuilt.
	/// </summary>
	public void CancelButtonClick(){
		if(pony){
			ChangeConfig("hair",DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].hair);
			ChangeConfig("tail",DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tail);
			ChangeConfig("blanket",DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].blanket);
			ChangeConfig("tattoo",DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tattoo);
			ChangeConfig("glasses",DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].glasses);
		}
		DataManager.instance.gc.info.wasInMakeoverStudio = 1;
		DataManager.instance.SaveGame();
		Application.LoadLevel(PWGlobal.Location["CITY"]);
	}
	
	/// <summary>
	/// True when red, green and blue each differ by less than 0.02; alpha is ignored. For example,
	/// 0.50 and 0.515 match, but 0.50 and 0.53 do not.
	/// </summary>
	public bool CompareColor(Color c1,Color c2){
		bool compare=false;
		float d = 0.02f;
		if(c1.r+d>c2.r && c1.r-d<c2.r){
			if(c1.g+d>c2.g && c1.g-d<c2.g){
				if(c1.b+d>c2.b && c1.b-d<c2.b){
					compare = true;
				}
			}
		}
		return compare;
	}
	
}
