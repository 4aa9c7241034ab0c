/*
 * Drives the conversation panel between the player's pony and another pony. SetPonies or
 * SetPoniesFarm stores the pair, SetLook picks either the first-contact menu or the category menu
 * and slides the panel in, and HideInterface slides it out and clears everything. Each press in
 * DialogButtonPressed picks a reaction index and a friendship change. ModifyFriendshipLevel turns
 * the new level into a status string, and RefreshCategoryButtons unlocks categories from that
 * status. Outside the farm scene, changes are written back into the shared save data held by
 * DataManager, and the action flag blocks further input until EndAction clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DialogManager : MonoBehaviour {
	// This class manage the behaviour of the dialog system
	
	public static DialogManager instance;
	public float msgDuration = 2.0f;
	/// <summary>
	/// True between ShowInterface and HideInterface.
	/// </summary>
	public bool dialog = false;
	/// <summary>
	/// True from a dialog button press until EndAction is called; while it is set,
	/// DialogButtonPressed, CategoryChanged and HideInterface do nothing.
	/// </summary>
	public bool action = false;
	[HideInInspector] public GameObject pony;
	[HideInInspector] public GameObject ponyAI;
	[HideInInspector] public PonyAI ponyAIData;
	[HideInInspector] public Pony ponyData;
	public GameObject gameInterface;
	public UIPanel panel;
	private TweenScale panelTween;
	private TweenPosition gameInterfaceTween;
	public GameObject firstContact;
	public GameObject dialogButtons;
	public GameObject dialogContent;
	
	public UIButton[] categoryButtons;
	public DisabledIcon[] categoryIcons;
	public UIScrollView contentScrollView;
	public GameObject[] categoryContent;
	public GameObject upDownArrows;
	public UIButton presentButton;
	
	public UILabel messageLabel;
	public GameObject msgFloatingPrefab;
	
	public UIButton currentCategoryButton;
	
	public DialogBubbleController ponyDialogBubble;
	public DialogBubbleController ponyAIDialogBubble;
	
	/// <summary>
	/// Friendship status string for the current partner, compared against PWGlobal.FriendshipStatus
	/// values. After ResetLook it is empty, so RefreshCategoryButtons matches no branch and leaves
	/// the buttons as they were.
	/// </summary>
	private string fStatus = String.Empty;
	private List<string> positiveTopics;
	private List<string> negativeTopics;
	/// <summary>
	/// Reaction indices handed to the dialog bubbles; CheckTopic and the Gossip case pick one at
	/// random from either list.
	/// </summary>
	private int[] positiveEmots = new int[]{0, 2, 4, 8, 10, 11};
	private int[] negativeEmots = new int[]{1, 3, 5, 7, 9};
	private int reaction;
	/// <summary>
	/// Last amount passed to ModifyFriendshipLevel off the farm, read later by ShowMsg.
	/// </summary>
	private int msgAmount;
	private bool showTutorial = false;

	private string normalBtnName = "fasttrravel_icon";
	private string selectedBtnName = "fasttrravel_icon_selected";
	
	void Awake () {
		// Assing the class to a var for being able to acces without using GameObject.Find
		instance =  this;
	}
	
	// Use this for initialization
	void Start () {
		// Get the component of panel for the dialog manager
		panelTween = panel.GetComponent<TweenScale>();
		// Both tweens are cached here and toggled in pairs by ShowInterface and HideInterface, so
		// Start must run before the panel is first opened.
		gameInterfaceTween = gameInterface.GetComponent<TweenPosition>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetPonies(GameObject p, GameObject pAI, PonyAI pAIData) {
		this.pony = p;
		this.ponyAI = pAI;
		this.ponyAIData = pAIData;
		this.ponyDialogBubble.pony = p.transform;
		this.ponyAIDialogBubble.pony = pAI.transform;
		// Topic lists are split on commas with no trimming, so CheckTopic only matches entries
		// equal to the button id exactly, such as "TOPIC_HOUSE".
		this.positiveTopics = new List<string>(ponyAIData.likesToTalkAbout.Split(',')); 
		this.negativeTopics = new List<string>(ponyAIData.doesntLikeToTalkAbout.Split(',')); 
	}
	
	/// <summary>
	/// Farm variant keeps the Pony data and leaves ponyAIData and the topic lists unset; the farm
	/// branches of CheckTopic and ModifyFriendshipLevel do not read them, and InitPresentButton
	/// skips a null ponyAIData.
	/// </summary>
	public void SetPoniesFarm(GameObject p, GameObject pAI, Pony pData) {
		this.pony = p;
		this.ponyAI = pAI;
		this.ponyData = pData;
		this.ponyDialogBubble.pony = p.transform;
		this.ponyAIDialogBubble.pony = pAI.transform;
	}
	
	/// <summary>
	/// Must follow SetPonies or SetPoniesFarm, since ShowInterface and later presses use the stored
	/// ponies.
	/// </summary>
	public void SetLook(bool showFirstContact, string status) {
		this.fStatus = status;
		if (showFirstContact) {
			// The dialog contains the "first contact" menu
			this.firstContact.SetActive(true);
			this.showTutorial = true;
		} else {
			// The dialog contains the 4 dialog menu buttom Compliments, Gosip, Topics and Jokes
			this.dialogButtons.SetActive(true);
			this.RefreshCategoryButtons();
			this.ActivateCategory(0);
		}
		this.ShowInterface();
	}
	
	public void ShowInterface() {
		this.dialog = true;
		// Toggle reverses each tween's direction, so ShowInterface and HideInterface must
		// alternate; two opens in a row would slide the panel back out.
		this.panelTween.Toggle();
		this.gameInterfaceTween.Toggle();
		HotKeyManager.instance.SwitchKeyState("menu", true);
		// Check if active the dialogManager for the first time, if it is the case show info window
		if (Application.loadedLevelName != PWGlobal.Location["FARM"] && this.showTutorial && 
			TutorialManager.instance.IsTutorialScenario() && 
			TutorialManager.instance.CanShowInfoWindow(14) && 
			!TutorialManager.instance.tutorial) {
			// The first-contact colliders stay disabled while the tutorial info window is up,
			// until BlockFirstContactButtons is called with false.
			this.BlockFirstContactButtons(true);
			TutorialManager.instance.ShowInfoWindow(14);
		}
	}
	
	public void HideInterface() {
		// Closing is ignored while an action is pending. Off the farm, statistics are updated
		// first. The player pony's EndAction runs before ResetLook, because ResetLook clears the
		// pony reference it reads.
		if (!this.action) {
			if (Application.loadedLevelName != PWGlobal.Location["FARM"]) {
				this.UpdateStatLikesToTalkAbout();
				this.UpdateStatFavouriteAndDislikedPony();
			}
			this.gameInterfaceTween.Toggle();
			this.panelTween.Toggle();
			this.dialog = false;
			pony.GetComponent<PonyMovementController>().EndAction();
			this.ResetLook();
			HotKeyManager.instance.EnableAllKeys();
		}
	}
	
	public void OnTweenScaleFinished() {
		if (panelTween.tweenFactor > 0.0f) {
		}
	}

	private void ResetLook() {
		this.contentScrollView.ResetPosition();
		for (int i = 0; i < this.categoryContent.Length; i++) {
			this.categoryContent[i].SetActive(false);
		}
		this.upDownArrows.SetActive(false);
		this.firstContact.SetActive(false);
		this.dialogButtons.SetActive(false);
		this.dialogContent.SetActive(false);
		this.fStatus = String.Empty;
		this.pony = null;
		this.ponyAI = null;
		this.ponyAIData = null;
		this.ponyData = null;
		this.ponyDialogBubble.pony = null;
		this.ponyAIDialogBubble.pony = null;
		this.currentCategoryButton = null;
		this.showTutorial = false;
	}
	
	/// <summary>
	/// Category 0 is never changed here. Off the farm, each higher status unlocks one more
	/// category: COLLEAGUE leaves only 0, PAL adds 1, FRIEND adds 2 and BELOVED adds 3. On the farm
	/// only category 1 is enabled, and categories 2 and 3 keep whatever state they had.
	/// </summary>
	private void RefreshCategoryButtons() {
		if (Application.loadedLevelName != PWGlobal.Location["FARM"]) {
			if (fStatus == PWGlobal.FriendshipStatus["COLLEAGUE"]) {
				this.categoryButtons[1].isEnabled = false;
				this.categoryIcons[1].IsEnabled = false;
				this.categoryButtons[2].isEnabled = false;
				this.categoryIcons[2].IsEnabled = false;
				this.categoryButtons[3].isEnabled = false;
				this.categoryIcons[3].IsEnabled = false;
			} else if (fStatus == PWGlobal.FriendshipStatus["PAL"]) {
				this.categoryButtons[1].isEnabled = true;
				this.categoryIcons[1].IsEnabled = true;
				this.categoryButtons[2].isEnabled = false;
				this.categoryIcons[2].IsEnabled = false;
				this.categoryButtons[3].isEnabled = false;
				this.categoryIcons[3].IsEnabled = false;
			} else if (fStatus == PWGlobal.FriendshipStatus["FRIEND"]) {
				this.categoryButtons[1].isEnabled = true;
				this.categoryIcons[1].IsEnabled = true;
				this.categoryButtons[2].isEnabled = true;
				this.categoryIcons[2].IsEnabled = true;
				this.categoryButtons[3].isEnabled = false;
				this.categoryIcons[3].IsEnabled = false;
			} else if (fStatus == PWGlobal.FriendshipStatus["BELOVED"]) {
				this.categoryButtons[1].isEnabled = true;
				this.categoryIcons[1].IsEnabled = true;
				this.categoryButtons[2].isEnabled = true;
				this.categoryIcons[2].IsEnabled = true;
				this.categoryButtons[3].isEnabled = true;
				this.categoryIcons[3].IsEnabled = true;
			}
		} else {
			// Enable the zone for the PF
			this.categoryButtons[1].isEnabled = true;
			this.categoryIcons[1].IsEnabled = true;
		}
	}
	
	/// <summary>
	/// Status is set to COLLEAGUE and written back before the menu switches, so
	/// RefreshCategoryButtons then leaves only category 0 usable.
	/// </summary>
	public void Talk() {
		// The player select the "talk" button in the "first contact" menu
		this.pony.GetComponent<PonyMovementController>().AddCurrentPonyToFriendsList();
		this.fStatus = PWGlobal.FriendshipStatus["COLLEAGUE"];
		this.UpdatePonyAIData();
		this.firstContact.SetActive(false);
		this.dialogButtons.SetActive(true);
		this.RefreshCategoryButtons();
		this.ActivateCategory(0);
	}
	
	public void CategoryChanged() {
		// The current category is changed
		if (UIButton.current && !this.action) {
			// The index is the part of the button name before the first underscore, so a name
			// starting "2_" gives category 2. A name without a numeric prefix makes int.Parse
			// throw.
			int index = int.Parse(UIButton.current.name.Split('_')[0]);
			this.ActivateCategory(index);
			if (index == 2) {
				this.InitPresentButton();
			}
		}
	}
	
	/// <summary>
	/// Marks button cat as current and shows only its content. The loop runs over categoryContent
	/// and indexes categoryButtons with the same i, so categoryButtons needs at least as many
	/// entries.
	/// </summary>
	public void ActivateCategory(int cat) {
		this.currentCategoryButton = this.categoryButtons[cat];
		if (!this.dialogContent.activeInHierarchy) {
			this.dialogContent.SetActive(true);
		}
		for (int i = 0; i < this.categoryContent.Length; i++) {
			if (i == cat) {
				categoryContent[i].SetActive(true);
				this.categoryButtons[i].normalSprite = selectedBtnName;
			} else {
				categoryContent[i].SetActive(false);
				this.categoryButtons[i].normalSprite = normalBtnName;
			}
		}
		this.upDownArrows.SetActive(true);
		this.contentScrollView.ResetPosition();
	}
	
	public void MoveContentDown() {
		if (this.contentScrollView.canMoveVertically) {
			// Steps the scroll view 50 units and clamps it back inside its bounds at once; does
			// nothing while canMoveVertically is false.
			this.contentScrollView.MoveRelative(new Vector3(0.0f, 50.0f));
			this.contentScrollView.RestrictWithinBounds(true);
		}
	}
	
	public void MoveContentUp() {
		if (this.contentScrollView.canMoveVertically) {
			this.contentScrollView.MoveRelative(new Vector3(0.0f, -50.0f));
			this.contentScrollView.RestrictWithinBounds(true);
		}
	}
	
	/// <summary>
	/// The button name must contain a '-', and the part after it selects the case, as in "x-Joke".
	/// Ids matching no case still show the talk bubble with the previous reaction and refresh the
	/// buttons.
	/// </summary>
	public void DialogButtonPressed() {
		// A dialog item has been pressed in the dialog manager
		if (!this.action) {
			this.action = true;
			string buttonId = UIButton.current.name;
			buttonId = buttonId.Split('-')[1];
			if (ponyAIData != null) {
				this.ponyAIData.talkedToday = 1;
			}
			bool applyFriendChange = true;
			switch (buttonId) {
				case "Joke":
					this.reaction = 4;
					// Random.Range with ints excludes the maximum, so Joke and Compliment add 5 to
					// 15 points.
					this.ModifyFriendshipLevel(UnityEngine.Random.Range(5, 16));
					break;
				case "Compliment":
					this.reaction = 0;
					this.ModifyFriendshipLevel(UnityEngine.Random.Range(5, 16));
					break;
				case "Gossip":
					// Gives 0 or 1, so gossip goes either way half the time; the negative branch
					// also draws a random negative reaction.
					int r = UnityEngine.Random.Range(0, 2);
					if (r == 0) {
						this.reaction = 2;
						this.ModifyFriendshipLevel(UnityEngine.Random.Range(5, 16));
					} else {
						this.reaction = this.negativeEmots[UnityEngine.Random.Range(0, this.negativeEmots.Length)];
						this.ModifyFriendshipLevel(UnityEngine.Random.Range(-5, -16));
					}
					break;
				case "TOPIC_HOUSE":
					// Topic cases share one path: CheckTopic sets reaction and returns the change,
					// then the active pony's counter for that topic goes up by one.
					this.ModifyFriendshipLevel(this.CheckTopic(buttonId));
					this.TalkedAbout(PWGlobal.TopicType.HOUSE);
					break;
				case "TOPIC_CHILDREN":
					this.ModifyFriendshipLevel(this.CheckTopic(buttonId));
					this.TalkedAbout(PWGlobal.TopicType.CHILDREN);
					break;
				case "TOPIC_HOBBIES":
					this.ModifyFriendshipLevel(this.CheckTopic(buttonId));
					this.TalkedAbout(PWGlobal.TopicType.HOBBIES);
					break;
				case "TOPIC_PONIES":
					this.ModifyFriendshipLevel(this.CheckTopic(buttonId));
					this.TalkedAbout(PWGlobal.TopicType.PONIES);
					break;
				case "TOPIC_MONEY":
					this.ModifyFriendshipLevel(this.CheckTopic(buttonId));
					this.TalkedAbout(PWGlobal.TopicType.MONEY);
					break;
				case "TOPIC_WEATHER":
					this.ModifyFriendshipLevel(this.CheckTopic(buttonId));
					this.TalkedAbout(PWGlobal.TopicType.WEATHER);
					break;
				case "TOPIC_WORK":
					this.ModifyFriendshipLevel(this.CheckTopic(buttonId));
					this.TalkedAbout(PWGlobal.TopicType.WORK);
					break;
				case "TOPIC_FAMILY":
					this.ModifyFriendshipLevel(this.CheckTopic(buttonId));
					this.TalkedAbout(PWGlobal.TopicType.FAMILY);
					break;
				case "TOPIC_LATEST_TRENDS":
					this.ModifyFriendshipLevel(this.CheckTopic(buttonId));
					this.TalkedAbout(PWGlobal.TopicType.LATEST_TRENDS);
					break;
				case "TOPIC_LOOKS":
					this.ModifyFriendshipLevel(this.CheckTopic(buttonId));
					this.TalkedAbout(PWGlobal.TopicType.LOOKS);
					break;
				case "TOPIC_ENTERTAINMENT":
					this.ModifyFriendshipLevel(this.CheckTopic(buttonId));
					this.TalkedAbout(PWGlobal.TopicType.ENTERTAINMENT);
					break;
				case "Comfort":
					this.reaction = 6;
					this.ModifyFriendshipLevel(UnityEngine.Random.Range(16, 31));
					break;
				case "Offense":
					this.reaction = 1;
					this.ModifyFriendshipLevel(UnityEngine.Random.Range(-16, -31));
					break;
				case "Apologize":
					this.reaction = 7;
					this.ModifyFriendshipLevel(UnityEngine.Random.Range(16, 31));
					break;
				case "Pat":
					this.reaction = 8;
					this.ModifyFriendshipLevel(UnityEngine.Random.Range(16, 31));
					break;
				case "PlayWithBall":
					// Toy cases use the toy id as the reaction, show the toy bubble instead of the
					// talk bubble, and spawn the toy at the player pony.
					this.reaction = 32;
					this.ModifyFriendshipLevel(UnityEngine.Random.Range(20, 36));
					this.ShowDialogBubble("toy");
					PlayToyManager.instance.ShowToy(32, this.pony.transform);
					applyFriendChange = false;
					break;
				case "Fireworks":
					this.reaction = 39;
					this.ModifyFriendshipLevel(UnityEngine.Random.Range(20, 36));
					this.ShowDialogBubble("toy");
					PlayToyManager.instance.ShowToy(39, this.pony.transform);
					applyFriendChange = false;
					break;
				case "GivePresent":
					// Present and proposal only open the backpack. No friendship change or bubble
					// happens here, and action stays set.
					applyFriendChange = false;
					this.ShowBackpack("present");
					break;
				case "Propose":
					applyFriendChange = false;
					this.ShowBackpack("ring");
					break;
			}
			if (applyFriendChange) {
				this.ShowDialogBubble("talk");
			}
			// Written back after every press off the farm, so the shared location array holds the
			// new level and status.
			if (Application.loadedLevelName != PWGlobal.Location["FARM"]) {
				this.UpdatePonyAIData();
			}
			// Refreshing after the change lets a status crossing, for example from PAL to FRIEND,
			// unlock its category at once.
			this.RefreshCategoryButtons();
		}
	}
	
	/// <summary>
	/// Off the farm, a liked topic gives 5 to 15 and a positive reaction, and a disliked one gives
	/// a negative score and reaction. A topic in both lists ends with the disliked result, since
	/// that list is checked second, and a topic in neither list gives 5 to 10. On the farm the
	/// score stays 0 and only the reaction is drawn, negative with a 1 in 8 chance.
	/// </summary>
	private int CheckTopic(string topic) {
		int score = 0;
		if (Application.loadedLevelName != PWGlobal.Location["FARM"]) {
			// The dialog is between AI poies
			if (this.positiveTopics.Contains(topic)) {
				score = UnityEngine.Random.Range(5, 16);
				this.reaction = this.positiveEmots[UnityEngine.Random.Range(0, this.positiveEmots.Length)];
			}
			if (this.negativeTopics.Contains(topic)) {
				score = UnityEngine.Random.Range(-5, -16);
				this.reaction = this.negativeEmots[UnityEngine.Random.Range(0, this.negativeEmots.Length)];
			}
			if (score == 0) {
				score = UnityEngine.Random.Range(5, 11);
				this.reaction = this.positiveEmots[UnityEngine.Random.Range(0, this.positiveEmots.Length)];
			}
		} else {
			// The dialog is between cpc and NPC starting level friendship is 0.
			int r = UnityEngine.Random.Range(0, 8);
			if (r == 0) {
				this.reaction = this.negativeEmots[UnityEngine.Random.Range(0, this.negativeEmots.Length)];
			} else {
				this.reaction = this.positiveEmots[UnityEngine.Random.Range(0, this.positiveEmots.Length)];
			}
		}
		return score;
	}
	
	/// <summary>
	/// Only acts off the farm. The level is clamped to 0..1000 and mapped to a status: below 400 is
	/// COLLEAGUE, 400-599 is PAL and 600-899 is FRIEND, so 590 plus 15 gives 605 and FRIEND.
	/// BELOVED at 900 or more needs both ponies single, of opposite sex, and the active pony with
	/// wasChild 0; otherwise fStatus keeps its previous value.
	/// </summary>
	public void ModifyFriendshipLevel(int amount) {
		if (Application.loadedLevelName != PWGlobal.Location["FARM"]) {
			this.msgAmount = amount;
			this.ponyAIData.friendshipLevel += amount;
			if (this.ponyAIData.friendshipLevel < 0) {
				this.ponyAIData.friendshipLevel = 0;
			}
			if (this.ponyAIData.friendshipLevel > 1000) {
				this.ponyAIData.friendshipLevel = 1000;
			}
			if (this.ponyAIData.friendshipLevel >= 0 && this.ponyAIData.friendshipLevel < 400) {
				this.fStatus = PWGlobal.FriendshipStatus["COLLEAGUE"];
			} else if (this.ponyAIData.friendshipLevel >= 400 && this.ponyAIData.friendshipLevel < 600) {
				this.fStatus = PWGlobal.FriendshipStatus["PAL"];
			} else if (this.ponyAIData.friendshipLevel >= 600 && this.ponyAIData.friendshipLevel < 900) {
				this.fStatus = PWGlobal.FriendshipStatus["FRIEND"];
				// The found-friend flag is only recorded when the active pony is index 0.
				if (DataManager.instance.gc.info.activePony == 0) {
					DataManager.instance.gc.ponies[0].foundFriend = 1;
				}
			} else if (this.ponyAIData.friendshipLevel >= 900 && this.ponyAIData.friendshipLevel <= 1000 && 
				this.ponyAIData.maritalStatus == "MS_SINGLE" &&
				DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].maritalStatus == 
					"MS_SINGLE" &&
				this.ponyAIData.sex != DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].sex &&
				DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].wasChild == 0) {
				this.fStatus = PWGlobal.FriendshipStatus["BELOVED"];
				if (DataManager.instance.gc.info.activePony == 0) {
					DataManager.instance.gc.ponies[0].foundBeloved = 1;
				}
			}
		}
	}
	
	private void UpdatePonyAIData() {
		// Copies ponyAIData back into the array slot for the current location, found by the
		// PonyAIInfo index on the AI pony. In any other scene only the status field is set.
		this.ponyAIData.friendshipStatus = fStatus;
		// Update the AI pony in the data array of the level
		if (Application.loadedLevelName == PWGlobal.Location["CITY"]) {
			DataManager.instance.gc.poniesAI.poniesAICity[this.ponyAI.GetComponent<PonyAIInfo>().indexInArray] = this.ponyAIData;
		} else if (Application.loadedLevelName == PWGlobal.Location["PARK"]) {
			DataManager.instance.gc.poniesAI.poniesAIPark[this.ponyAI.GetComponent<PonyAIInfo>().indexInArray] = this.ponyAIData;	
		} else if (Application.loadedLevelName == PWGlobal.Location["EC"]) {
			DataManager.instance.gc.poniesAI.poniesAIEntCenter[this.ponyAI.GetComponent<PonyAIInfo>().indexInArray] = this.ponyAIData;
		} else if (Application.loadedLevelName == PWGlobal.Location["PONDS"]) {
			DataManager.instance.gc.poniesAI.poniesAIPonds[this.ponyAI.GetComponent<PonyAIInfo>().indexInArray] = this.ponyAIData;
		} else if (Application.loadedLevelName == PWGlobal.Location["FOREST"]) {
			DataManager.instance.gc.poniesAI.poniesAIForest[this.ponyAI.GetComponent<PonyAIInfo>().indexInArray] = this.ponyAIData;
		}
	}
	
	public void CreatePartner() {
		LocationManager.instance.CreatePartner(ponyAIData);
	}
	
	public void CleanAfterCreatePartner() {
		this.pony.GetComponent<PonyMovementController>().RemoveCurrentPonyFromFriendList();
		this.pony.GetComponent<PonyMovementController>().GenerateNewPonyAI();
		this.UpdateStatFavouriteAndDislikedPony();
		CongratulationsManager.instance.Load();
	}

	public void TalkedAbout(PWGlobal.TopicType topic) {
		// Increments the active pony's counter at the enum's integer value, so dialogTopics must
		// have an entry for every TopicType.
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].dialogTopics[(int)topic]++;
	}
	
	public void UpdateStatLikesToTalkAbout() {
		StatisticsManager.instance.UpdateStat("likesToTalkAbout");
	}
	
	public void UpdateStatFavouriteAndDislikedPony() {
		StatisticsManager.instance.UpdateStat("favouriteAndDislikedPony");
	}
	
	/// <summary>
	/// "present" marks the AI pony as gifted today and greys out the present button before showing
	/// the bubbles, passing 0 instead of the stored reaction. Any other type string shows nothing.
	/// </summary>
	public void ShowDialogBubble(string type) {
		if (type == "talk") {
			this.ponyDialogBubble.ShowDialogBubble(true, "dialog", this.reaction);
			this.ponyAIDialogBubble.ShowDialogBubble(true, "dialog", this.reaction);
		} else if (type == "present") {
			if (this.ponyAIData != null) {
				this.ponyAIData.gotPresentToday = 1;
			}
			this.InitPresentButton();
			this.ponyDialogBubble.ShowDialogBubble(true, "present", 0);
			this.ponyAIDialogBubble.ShowDialogBubble(true, "present", 0);
		} else if (type == "toy") {
			this.ponyDialogBubble.ShowDialogBubble(true, "toy", this.reaction);
			this.ponyAIDialogBubble.ShowDialogBubble(true, "toy", this.reaction);
		}
	}
	
	private void ShowBackpack(string type) {
		// Show the backpack animation
		BackpackManager.instance.ShowGivePresent(true, type);
	}
		
	public void EndAction() {
		this.action = false;
	}
	
	/// <summary>
	/// Hides the panel object directly instead of going through HideInterface, so the tweens, the
	/// action flag and the stored ponies are left as they are.
	/// </summary>
	public void Married() {
		this.UpdateStatLikesToTalkAbout();
		this.panel.gameObject.SetActive(false);
		CongratulationsManager.instance.Show("married");
	}
	
	public void ShowFloatingMessage(string msg) {
		if (Application.loadedLevelName != PWGlobal.Location["FARM"]) {
			// Each message is a new prefab child of messageLabel, and the tween's finish callback
			// destroys it again. On the farm nothing is shown.
			GameObject msgf = NGUITools.AddChild(this.messageLabel.transform.gameObject, this.msgFloatingPrefab);
			msgf.GetComponent<UILabel>().text = msg;
			msgf.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this, "OnFloatingMessageFinished"));
		}
	}
	
	public void OnFloatingMessageFinished() {
		if (UITweener.current) {
			// UITweener.current is the tween whose onFinished is firing, so this removes the
			// message that just finished.
			Destroy(UITweener.current.gameObject);
		}
	}
	
	public void ShowMsg() {
		// Positive amounts get an explicit plus; zero and negatives print as they are, so -7 keeps
		// its own minus sign.
		if (this.msgAmount > 0) {
			this.ShowFloatingMessage("+" + this.msgAmount + Localization.Get("FRIENDSHIP_MSG"));
		} else {
			this.ShowFloatingMessage(this.msgAmount + Localization.Get("FRIENDSHIP_MSG"));
		}
	}
	
	public void BlockFirstContactButtons(bool state) {
		// Disabling the colliders stops the first-contact buttons receiving clicks; passing false
		// enables them again.
		BoxCollider[] bc = this.firstContact.GetComponentsInChildren<BoxCollider>();
		for (int i = 0; i < bc.Length; i++) {
			bc[i].enabled = !state;
		}
	}
	
	/// <summary>
	/// Does nothing without AI data, as on the farm. Enables the present button only if no present
	/// was given today, and otherwise greys its label and disables it.
	/// </summary>
	private void InitPresentButton() {
		if (this.ponyAIData != null) {
			if (this.ponyAIData.gotPresentToday == 0) {
				this.presentButton.isEnabled = true;
				this.presentButton.GetComponentInChildren<UILabel>().color = Color.white;
			} else {
				this.presentButton.GetComponentInChildren<UILabel>().color = Color.gray;
				this.presentButton.isEnabled = false;
			}
		}
	}
}
