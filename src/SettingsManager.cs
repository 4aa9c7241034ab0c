/*
 * Start loads the saved music and sound volumes, GUI color and language through
 * PreviewLabs.PlayerPrefs and sets the matching sliders and toggles. It also shows a flag for each
 * known language after the first. The UI callbacks update the static musicVolume and guiColor and
 * AudioListener.volume as the player changes them. SaveSettings writes the volumes as whole
 * percents, plus the color, and flushes.
 */
using UnityEngine;
using System.Collections;

public class SettingsManager : MonoBehaviour {
	public static SettingsManager instance;
	
	public static float musicVolume;
	public static int guiColor;
	
	public UISlider musicSlider;
	public UISlider soundSlider;
	
	public UILabel musicLabel;
	public UILabel soundLabel;
	
	public GameObject langRoot;
	
	public GameObject guiColorRoot;
	
	public UITexture[] langsBackgroundTextures;
	public UITexture[] langsCheckmarkTextures;
	public Texture2D[] defaultFlags;
	
	int langCount;
	
	
	void Awake(){
		instance = this;
	}

	void Start(){
		// Volumes are stored as int percents, so a saved 75 gives 0.75.
		musicVolume = (float)PreviewLabs.PlayerPrefs.GetInt("MusicVolume") / 100;
		AudioListener.volume = (float)PreviewLabs.PlayerPrefs.GetInt("SoundVolume") / 100;
		
		guiColor = PreviewLabs.PlayerPrefs.GetInt("GuiColor");
		
		musicSlider.value = musicVolume;
		soundSlider.value = AudioListener.volume;
		
		// The color toggles are children named by number; guiColor 2 selects child "2".
		guiColorRoot.transform.FindChild(guiColor.ToString()).GetComponent<UIToggle>().value = true;
		
		langCount = Localization.knownLanguages.Length;
		if(langCount > 0){
			// Language 0 gets no flag slot; language i uses slot i-1 and file flag(i+1).png. With
			// three languages, slots 0 and 1 load flag2.png and flag3.png.
			for(int i=1; i<langCount; i++){
				langsBackgroundTextures[i-1].transform.parent.gameObject.SetActive(true);
				StartCoroutine(LoadAndSetFlag(i-1));
			}
		}
		string lang = PreviewLabs.PlayerPrefs.GetString("Language");
		if(lang != null){
			langRoot.transform.FindChild(lang).GetComponent<UIToggle>().value = true;
		}
	}
	
	IEnumerator LoadAndSetFlag(int index){
		// The default flag stays if the file fails to load.
		langsBackgroundTextures[index].mainTexture = defaultFlags[index];
		langsCheckmarkTextures[index].mainTexture = defaultFlags[index];
		string path = "file:///" + Application.streamingAssetsPath + System.IO.Path.DirectorySeparatorChar + "Lang" 
			+ System.IO.Path.DirectorySeparatorChar + "flag" + (index + 2) + ".png" ;
		WWW www = new WWW(path);
		yield return www;
		if(www.error == null){
			langsBackgroundTextures[index].mainTexture = www.texture;
			langsCheckmarkTextures[index].mainTexture = www.texture;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OnSoundVolumeChange(){
		AudioListener.volume = UIProgressBar.current.value;
		// The percent is truncated: 0.456 shows as 45%.
		soundLabel.text = ((int)(AudioListener.volume * 100)).ToString() + "%";
	}
	
	public void OnMusicVolumeChange(){
		musicVolume = UIProgressBar.current.value;
		musicLabel.text = ((int)(musicVolume * 100)).ToString() + "%";
	}
	
	public void OnLanguageChange(){
		if(UIToggle.current.value){
			// The toggle's object name is used as the language name.
			Localization.language = UIToggle.current.name;
			
			MainMenuManager.instance.RefreshTitle();
			if(CustomFontManager.instance){
				CustomFontManager.instance.RefreshFont(false);
			}
		}
	}
	
	public void OnGuiColorChange(){
		if(UIToggle.current.value){
			// The toggle name is parsed as the color number and throws if it isn't an integer.
			guiColor = int.Parse(UIToggle.current.name);
		}
	}
	
	public void SaveSettings(){
		// Truncated to a whole percent, so 0.456 saves as 45.
		PreviewLabs.PlayerPrefs.SetInt("MusicVolume", (int)(musicVolume * 100));
		PreviewLabs.PlayerPrefs.SetInt("SoundVolume", (int)(AudioListener.volume * 100));
		PreviewLabs.PlayerPrefs.SetInt("GuiColor", guiColor);
		PreviewLabs.PlayerPrefs.Flush();
	}
}
