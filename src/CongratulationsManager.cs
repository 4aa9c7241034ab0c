/*
 * Shows a congratulations panel for a marriage or a child's birth, then acts on it. Show blocks
 * hotkeys and remembers the occasion. It enables the exit button at once for a marriage, but for a
 * child only after a name longer than three characters is typed. LoadFarm creates the partner or
 * the child, and Load saves and fades to the farm scene.
 */
using UnityEngine;

public class CongratulationsManager : MonoBehaviour 
{
	public static CongratulationsManager instance;
	
	public UIPanel panel;
	public GameObject marriedContent;
	public GameObject childContent;
	public UIButton exitButton;
	public DisabledIcon exitButtonIcon;
	public UIInput nameInput;
	
	private string occasion = string.Empty;
	private int childSex;
	
	private void Awake()
	{
		instance = this;
	}
	
	private void Start()
	{
		
	}
	
	private void Update()
	{
		
	}
	
	public void Show(string newOccasion)
	{
		HotKeyManager.instance.BlockAllKeys();
		occasion = newOccasion;
		panel.gameObject.SetActive(true);
		// Disabled by default, so an unknown occasion leaves the exit button off.
		exitButton.isEnabled = false;
		exitButtonIcon.IsEnabled = false;
		if(occasion == "married")
		{
			marriedContent.SetActive(true);
			exitButton.isEnabled = true;
			exitButtonIcon.IsEnabled = true;
			GameSoundsManager.instance.PlaySound("getMarried", 0.0f, false);
		}	
		else if(occasion == "child")
		{
			// The int overload excludes its maximum, so this is 0 or 1. The value is kept until
			// LoadFarm passes it on.
			childSex = Random.Range(0,2);
			childContent.SetActive(true);
			GameSoundsManager.instance.PlaySound("childBorn", 0.0f, false);
		}	
	}
	
	public void LoadFarm()
	{
		if(occasion == "married")
		{
			DialogManager.instance.CreatePartner();
		}
		else if(occasion == "child")
		{
			// The parents are always ponies 0 and 1 of the loaded game.
			Pony[] parents = new Pony[2];
			parents[0] = DataManager.instance.gc.ponies[0];
			parents[1] = DataManager.instance.gc.ponies[1];
			LocationManager.instance.CreateChild(parents, nameInput.value, childSex);
		}
	}
	
	public void Load()
	{
		// Restores normal time before saving and leaving the scene.
		Time.timeScale = 1.0f;
		DataManager.instance.SaveGame();
		LoadingManager.instance.levelToLoad = "(10)Farm";
		SceneFadeInOut.instance.SetClear();
		SceneFadeInOut.instance.FadeToBlack("ShowLoadingFarm");
	}
	
	public void OnChildNameChange()
	{
		// For example, "Anna" (4 characters) enables the button, while "Ann" leaves it disabled.
		if(UIInput.current != null && UIInput.current.value.Length > 3)
		{
			exitButton.isEnabled = true;
			exitButtonIcon.IsEnabled = true;
		}
		else
		{
			exitButton.isEnabled = false;
			exitButtonIcon.IsEnabled = false;
		}
	}
}
