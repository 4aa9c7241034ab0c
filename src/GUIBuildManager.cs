using System;
using System.Collections;
using UnityEngine;

public class GUIBuildManager : MonoBehaviour {
	// This class manages the contruction GUI in build mode
	
	public static GUIBuildManager instance;
	public GameObject gameInterfacePanel;
	public GameObject buildCategoryPanel;
	public GameObject buildItemPanel;
	public GameObject buildMoneyPanel;
	public GameObject topGUIPanel;
	public GameObject paintToogle;
	public GameObject itemBuildMobilePanel;
	public GameObject ponyZoomPanel;
	public GameObject buildZoomPanel;
	public GameObject joystickPanel;
	public UILabel itemNameLabel;
	public UILabel itemColorLabel;
	public UILabel itemDescriptionLabel;
	public UILabel itemPriceLabel;
	public UILabel categoryLabel;
	public GameObject unistormFollowPlayer;
	
	[HideInInspector] public bool itemBuildTools = false;
	[HideInInspector] public UIToggle currentToggle = null;
	
	private TweenPosition gameInterfaceTween;
	private TweenPosition buildCategoryTween;
	private TweenPosition buildItemTween;
	private TweenPosition topGUITween;
	private TweenPosition itemBuildMobileTween;
	private TweenPosition ponyZoomTween;
	private TweenPosition buildZoomTween;
	private TweenPosition joystickTween;
	
	private string currentCategory;
	
	private string previousCategory;
	
	/// <summary>
	/// Tween references are cached in Awake so that Start and other scripts' Start methods can use
	/// them.
	/// </summary>
	void Awake() {
		// Assing the class to a var for being able to acces without using GameObject.Find
		instance = this;
		this.gameInterfaceTween = this.gameInterfacePanel.GetComponent<TweenPosition>();
		this.buildCategoryTween = this.buildCategoryPanel.GetComponent<TweenPosition>();
		this.buildItemTween = this.buildItemPanel.GetComponent<TweenPosition>();
		this.topGUITween = this.topGUIPanel.GetComponent<TweenPosition>();
		this.itemBuildMobileTween = this.itemBuildMobilePanel.GetComponent<TweenPosition>();
		this.ponyZoomTween = this.ponyZoomPanel.GetComponent<TweenPosition>();
		this.buildZoomTween = this.buildZoomPanel.GetComponent<TweenPosition>();
		this.joystickTween = this.joystickPanel.GetComponent<TweenPosition>();
	}
	
	// Use this for initialization
	void Start () {
		// There is no iten selected to build
		this.Clear();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void EnterBuildMode() {
		// Set the build GUI active
		if (!TutorialManager.instance || !TutorialManager.instance.tutorial) {
			StartCoroutine(this.ShowBuildInterface(true));
		}
	}
	
	public void ExitBuildMode() {
		// Exit from the build GUI
		// Set all the build items unactive
		this.buildCategoryPanel.BroadcastMessage("SetActive", "null", SendMessageOptions.RequireReceiver);
		// Deactivate the panel
		if (this.currentCategory != null) {
			StartCoroutine(this.HideBuildItemPanel(this.currentCategory));
		}
		this.currentCategory = null;
		this.previousCategory = null;
		StartCoroutine(this.ShowBuildInterface(false));
	}
	
	/// <summary>
	/// Show and hide toggle the same tweens in mirrored order; each call must pair with an earlier
	/// opposite one or the panels drift out of step. The game interface is switched off only after
	/// its slide-out time and switched back on before its slide-in starts.
	/// </summary>
	private IEnumerator ShowBuildInterface(bool state) {
		// Shows the build GUI
		if (state) {
			// Tween position of the panel
			this.gameInterfaceTween.Toggle();
			this.topGUITween.Toggle();
			// This two panels must be only active in mobile devices
			if (PWUtilities.IsMobile()) {
				this.ponyZoomTween.Toggle();
			}
			// Waits for the slide-out to finish before switching the object off, so the tween is
			// not cut short.
			yield return new WaitForSeconds(this.gameInterfaceTween.duration);
			this.gameInterfaceTween.gameObject.SetActive(false);
			// Show the build GUI components
			this.buildCategoryTween.Toggle();
			// This two panels must be only active in mobile devices
			if (PWUtilities.IsMobile()) {
				this.buildZoomTween.Toggle();
				this.joystickTween.Toggle();
			}
			// Desactive the UniStorm Follow Player script for being able to set the time
			this.unistormFollowPlayer.SetActive(false);
			// The game speed is forced to 1 while building; on exit the previous speed is
			// restored, or 4 is used while the pony sleeps or showers.
			TimeManager.instance.ChangeGameSpeedParam(1, true);
			if (TutorialManager.instance.IsTutorialScenario() && TutorialManager.instance.CanShowInfoWindow(2)) {
				TutorialManager.instance.ShowInfoWindow(2);
			}
		} else {
			if (DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].sleeping == 0 && 
				DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].takingShower == 0) {
				TimeManager.instance.PrevGameSpeed();
			} else {
				TimeManager.instance.ChangeGameSpeedParam(4, false);
			}
			// Activate the UniStorm Follow Player script for being able to set the sky contitions
			this.unistormFollowPlayer.SetActive(true);
			// Show the game GUI components
			this.buildCategoryTween.Toggle();
			// This two panels must be only active in mobile devices
			if (PWUtilities.IsMobile()) {
				this.buildZoomTween.Toggle();
				this.joystickTween.Toggle();
			}
			yield return new WaitForSeconds(this.buildCategoryTween.duration);
			this.gameInterfaceTween.gameObject.SetActive(true);
			// Tween position of the panel
			this.gameInterfaceTween.Toggle();
			this.topGUITween.Toggle();
			// This two panels must be only active in mobile devices
			if (PWUtilities.IsMobile()) {
				this.ponyZoomTween.Toggle();
			}
		}
	}
	
	public void ChangeCategory() {
		// Pressing the category that is already open does nothing.
		if (UIButton.current.name != this.currentCategory) {
			// These event is launch when a new category button is pressed
			// Set all the build items unactive
			this.buildCategoryPanel.BroadcastMessage("SetActive", UIButton.current.name, SendMessageOptions.RequireReceiver);
			if (this.currentCategory == null) {
				// Is not active any category yet
				// Set the previous category as null
				this.previousCategory = this.currentCategory;
				// Set the new category
				this.currentCategory = UIButton.current.name;
				// Update the category for building it
				this.UpdateCategoryTitle();
				// Activate the items of the category
				this.buildItemPanel.transform.FindChild(UIButton.current.name).gameObject.SetActive(true);
				// Tween the panel for displaying the resources
				this.buildItemTween.Toggle();
			} else {
				// Yet some category is displaying
				// Set the previous category for tween it
				this.previousCategory = this.currentCategory;
				// Set the new current category
				this.currentCategory = UIButton.current.name;				
				// The panel slides out, its content is swapped, and then it slides back in.
				StartCoroutine(this.HideAndShowBuildItemPanel());
			}
			// Check what the new tool is set
			BuildManager.instance.CategoryChanged();
			if (TutorialManager.instance.IsTutorialScenario() && TutorialManager.instance.CanShowInfoWindow(3)) {
				TutorialManager.instance.ShowInfoWindow(3);
			}
		}
	}
	
	public void DestroyMode() {
		// This event is launch when the destroyer tool is pressed
		this.buildCategoryPanel.BroadcastMessage("SetActive", UIButton.current.name, SendMessageOptions.RequireReceiver);
		if (this.currentCategory != null) {
			StartCoroutine(this.HideBuildItemPanel(this.currentCategory));
		}
		// previousCategory keeps the last category and currentCategory is cleared, so the next
		// ChangeCategory takes the first-selection branch.
		this.previousCategory = this.currentCategory;
		this.currentCategory = null;
		BuildManager.instance.EnterDestroyMode();
		if (TutorialManager.instance.IsTutorialScenario() && TutorialManager.instance.CanShowInfoWindow(4)) {
			TutorialManager.instance.ShowInfoWindow(4);
		}
	}
	
	private IEnumerator HideAndShowBuildItemPanel() {
		this.buildItemTween.Toggle();
		yield return new WaitForSeconds(this.buildItemTween.duration);
		// Runs after the wait, so the labels and toggle are cleared while the panel is hidden.
		this.Clear();
		this.UpdateCategoryTitle();
		// Uses the fields as they are when the wait ends; a category change during the wait would
		// change which children are switched.
		this.buildItemPanel.transform.FindChild(this.previousCategory).gameObject.SetActive(false);
		this.buildItemPanel.transform.FindChild(this.currentCategory).gameObject.SetActive(true);
		this.buildItemTween.Toggle();
	}
	
	private IEnumerator HideBuildItemPanel(string category) {
		this.buildItemTween.Toggle();
		yield return new WaitForSeconds(this.buildItemTween.duration);
		this.Clear();
		this.UpdateCategoryTitle();
		this.buildItemPanel.transform.FindChild(category).gameObject.SetActive(false);
	}

	public void Clear() {
		// Reset the item panel to defaults
		if (this.currentToggle != null) {
			// optionCanBeNone must be set first so NGUI lets the toggle become false with no other
			// option selected.
			this.currentToggle.optionCanBeNone = true;
			this.currentToggle.value = false;
			this.currentToggle = null;
		}
		this.itemNameLabel.text = String.Empty;
		this.itemColorLabel.text = String.Empty;
		this.itemDescriptionLabel.text = String.Empty;
		this.itemPriceLabel.text = String.Empty;
	}
		
	public void UpdateCategoryTitle() {
		// Category names follow the "index_Name" button naming; any other name clears the title.
		if (this.currentCategory == "0_Decorations") {
			this.categoryLabel.text = Localization.Get("BUILD_CATEGORY_DECORATIONS");
		} else if (this.currentCategory == "1_Plants") {
			this.categoryLabel.text = Localization.Get("BUILD_CATEGORY_PLANTS");
		} else if (this.currentCategory == "2_Fences") {
			this.categoryLabel.text = Localization.Get("BUILD_CATEGORY_FENCES");
		} else if (this.currentCategory == "3_Equipment") {
			this.categoryLabel.text = Localization.Get("BUILD_CATEGORY_EQUIPMENT");
		} else if (this.currentCategory == "4_Stables") {
			this.categoryLabel.text = Localization.Get("BUILD_CATEGORY_STABLES");
		} else if (this.currentCategory == "5_Sidewalks") {
			this.categoryLabel.text = Localization.Get("BUILD_CATEGORY_SIDEWALKS");
		} else {
			this.categoryLabel.text = String.Empty;
		}
	}
	
	public void ToogleItemBuildTools() {
		this.itemBuildTools = !this.itemBuildTools;
		this.itemBuildMobileTween.Toggle();
	}
}
