/*
 * Fills and animates the statistics window for the active pony and its friends list.
 * ToogleStatistics starts a scale tween and sets a busy flag. The window's open state flips only
 * in TweenScaleFinished, which then tells InterfaceManager whether the window finished opening or
 * hiding. InitiateInterface copies the active pony's values from DataManager into labels and bars;
 * tab toggles route through OnTabChange to RefreshTabContent; and the friends tab rebuilds a
 * button list whose item names are indexes into the pony's friendsArray. Clicking an item opens a
 * detail panel driven by currentFriend, while UpdateStat recomputes two derived stats and writes
 * them back to the pony.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatisticsManager : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake; SetFriendsList binds the list buttons to this component through it.
	/// </summary>
	public static StatisticsManager instance;
	
	/// <summary>
	/// True while the window is open; it flips only when a scale tween finishes, so during the
	/// animation it still holds the old state.
	/// </summary>
	public bool statistics;
	
	public UIPanel panel;
	public UIPanel friendsPanel;
	
	public UIToggle[] statsTabs;	
	public GameObject[] statsContent;
	
	public UILabel playerName;
		
	public UIProgressBar sliderBeauty;
	public UIProgressBar sliderKnowledge;
	public UIProgressBar sliderSociability;
	public UIProgressBar sliderCondition;
	
	public UILabel labelMood;
	public UILabel labelHealth;
	public UILabel labelAge;
	public UILabel labelGender;
	public UILabel labelAspirations;
	public UILabel labelMaritalStatus;
	public UILabel labelChildren;
	public UILabel labelAttendedContests;
	public UILabel labelWonContests;
	
	public UILabel labelOccupation;
	public UILabel labelMoneyPerHour;
	public UILabel labelWorkingTime;
	public UILabel labelPromotions;
	public UILabel labelWorkPlace;
	
	public UILabel labelFriends;
	public UILabel labelLikesToTalkAbout;
	public UILabel labelFavouritePony;
	public UILabel labelDislikedPony;
	
	
	public GameObject friendList;
	public UIScrollView friendScrollView;
	public UIGrid friendListGrid;
	public GameObject friendScrollBar;	
	public GameObject friendListItemPrefab;	
	/// <summary>
	/// Points at the active pony's friendsArray, so list item i matches friendsArray[i].
	/// </summary>
	private List<PonyAI> friends;
	
	
	public UISlider friendshipLevel;
	public UILabel friendshipStatus;
		
	public UILabel friendNameLabel;
	public UILabel friendGenderLabel;
    public UILabel friendAgeLabel;
	public UILabel friendAspirationsLabel;
	public UILabel friendOccupationLabel;
	public UILabel friendMaritalStatusLabel;
	
	public UILabel[] friendLikesToTalkAboutLabels;
	public UILabel[] friendDoesntLikeToTalkAboutLabels;
	
    public UIButton nextFriendButton;
    public UIButton prevFriendButton;

    private TweenScale ts;
	private TweenScale tsFriends;
	
	/// <summary>
	/// Set when a show or hide tween starts and cleared in TweenScaleFinished; while it is set,
	/// ToogleStatistics ignores clicks.
	/// </summary>
	private bool tween;
	
	/// <summary>
	/// Index of the friend shown in the detail panel, or -1 while that panel is closed;
	/// ToggleFriendInfo uses -1 to choose between opening and closing.
	/// </summary>
	private int currentFriend = -1;
	
	//helper variables for counting favourite pony and disliked pony
	private string favouritePony = "None";
	private string dislikedPony = "None";
	private int currentFavouritePonyMaxValue = 20;
	private int currentDislikedPonyMinValue = 20;

    void Awake()
    {
        instance = this;
        statistics = false;
		
		// The panel's TweenScale plays the show and hide animation; the friends panel's tween is
		// fetched only if that panel is assigned.
		ts = panel.gameObject.GetComponent<TweenScale>();
		if(friendsPanel)
			tsFriends = friendsPanel.gameObject.GetComponent<TweenScale>();
    }
	
	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}

	public void InitiateInterface()
	{
		Pony pony = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony];
		playerName.text = pony.name;

		// Stats map onto the 0..1 bar range by dividing by 1000, so a beauty of 250 shows a
		// quarter-filled bar.
		sliderBeauty.value = pony.beauty / 1000f;
		sliderKnowledge.value = pony.knowledge / 1000f;
		sliderSociability.value = pony.sociability / 1000f;
		sliderCondition.value = pony.condition / 1000f;
		
		labelMood.text = Localization.Get (pony.mood);
		labelHealth.text = Localization.Get(pony.health);
		labelAge.text = pony.age.ToString ();
	    // A sex of 0 shows as female and 1 as male; any other value leaves the label's previous
	    // text.
	    if (pony.sex == 0)
			labelGender.text = Localization.Get ("Female");
		else if (pony.sex == 1)
			labelGender.text = Localization.Get ("Male");
		
		labelAspirations.text = Localization.Get(pony.aspirations);
		labelMaritalStatus.text = Localization.Get(pony.maritalStatus);
		labelChildren.text = pony.children.ToString();
		labelAttendedContests.text = pony.attendedContests.ToString();
		labelWonContests.text = pony.wonContests.ToString();
		
		// Occupation indexes are looked up in PWGlobal.Occupation, localized and joined with
		// commas, so two entries give "A, B" with no trailing separator.
		if(pony.occupationsArray.Count == 0)
		{
			labelOccupation.text = Localization.Get("None");
		}
		else
		{
			labelOccupation.text = string.Empty;
			for(int i=0; i<pony.occupationsArray.Count; i++)
			{
				labelOccupation.text += Localization.Get(PWGlobal.Occupation[pony.occupationsArray[i]]);
				if(i != pony.occupationsArray.Count-1)
					labelOccupation.text += ", ";
			}
		}
		
		labelMoneyPerHour.text = pony.moneyPerHour.ToString ();
		labelWorkingTime.text = pony.workingTime.ToString ();
		labelPromotions.text = pony.promotions.ToString ();
		labelWorkPlace.text = Localization.Get(PWGlobal.Buildings[pony.jobPony]);
		labelFriends.text = pony.friends.ToString();
		labelLikesToTalkAbout.text = Localization.Get(pony.likesToTalkAbout);
		labelFavouritePony.text = Localization.Get(pony.favouritePony);
		labelDislikedPony.text = Localization.Get(pony.dislikedPony);
		
		// Switches each tab on and then off, walking from the last tab down to tab 0, so every
		// toggle's change handlers run as the window opens.
		for(int i=statsTabs.Length-1; i>=0; i--)
		{
			statsTabs[i].value = true;
			statsTabs[i].value = false;
		}
	}
	
	public void OnTabChange()
	{
		// A toggle group also reports the toggle being switched off, so only the one turning on
		// refreshes content.
		if(UIToggle.current && UIToggle.current.value)
        {
            // The tab index is the first character of the toggle's object name, so a toggle named
            // "2..." selects content 2; a name that does not start with a digit makes int.Parse
            // throw.
            int tabIndex = int.Parse(UIToggle.current.gameObject.name.Substring(0,1));
            RefreshTabContent(tabIndex);
		}
	}
	
	public void RefreshTabContent(int tabIndex)
	{
		// Shows only the content at tabIndex. Index 2 is the friends tab, which also shows the
		// friend list and rebuilds it from current data each time it is chosen.
		for(int i=0; i<statsContent.Length; i++)
		{
			if(i == tabIndex)
			{
				statsContent[i].SetActive(true);
				if(i == 2)
				{
					friendList.SetActive(true);
					SetFriendsList();
				}
				else
				{
					friendList.SetActive(false);
				}	
			}
			else
			{
				statsContent[i].SetActive(false);
			}
		}
	}

	public void ToogleStatistics()
	{
		// Clicks during a running tween are dropped; the flag is cleared in TweenScaleFinished.
		if(!tween)
		{
			if(!statistics)
			{
				// When opening, the panel is enabled and filled before the tween starts, so it
				// grows with current data.
				panel.enabled = !statistics;
                InitiateInterface();
				ts.Toggle();
				tween = true;
			}
			else
			{
				ts.Toggle();
				// When closing, an open friend detail panel collapses at once, its tween is
				// rewound and currentFriend is reset, so the next list click opens it from the
				// start.
				if(friendsPanel.transform.localScale != Vector3.zero)
				{
					friendsPanel.transform.localScale = Vector3.zero;
					tsFriends.ResetToBeginning();
					currentFriend = -1;
				}
				tween = true;	
			}
		}
	}
	
	public void TweenScaleFinished()
	{
		// On close the panel is disabled before the flag flips; on open it was already enabled in
		// ToogleStatistics.
		if(statistics)
		{
			panel.enabled = !statistics;
		}
		statistics = !statistics;
		tween = false;
		
		if(statistics)
		{
			InterfaceManager.instance.EndTransition();	
		}
		else
		{
			InterfaceManager.instance.FinishedHidingWindow();
		}
	}
	
	private void SetFriendsList()
	{
		//clear list
		if(friendListGrid.transform.childCount > 0)
		{
			// Unity's Destroy takes effect at the end of the frame, so childCount stays constant
			// while this loop runs.
			for(int i=0; i<friendListGrid.transform.childCount; i++)
			{
				Destroy(friendListGrid.transform.GetChild(i).gameObject);
			}
		}
		
		//create list
		friends = new List<PonyAI>();
		friends = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray;
		
		if(friends.Count > 0)
		{
			for(int i=0; i<friends.Count; i++)
			{
				GameObject listItem = NGUITools.AddChild(friendListGrid.gameObject,friendListItemPrefab);
				// The item's name is its index in friends; ToggleFriendInfo parses it back from
				// UIButton.current.name, so the third friend's button is named "2".
				listItem.name = i.ToString();
				
				listItem.GetComponent<UIButton>().onClick.Add(new EventDelegate(instance, "ToggleFriendInfo"));
				
				listItem.GetComponentInChildren<UILabel>().text = Localization.Get(friends[i].name);
			}
			
			// Resets the scroll position and asks the grid to lay out the new children.
			friendScrollView.ResetPosition();
			friendListGrid.repositionNow = true;
		
		
			// The scrollbar appears only when there are more than four entries.
			if(friends.Count > 4)
				friendScrollBar.SetActive(true);
			else
				friendScrollBar.SetActive(false);
		}
		else
		{
			friendScrollBar.SetActive(false);		
		}
	}
	
	public void ToggleFriendInfo()
	{
        // With no friend shown, a click opens the detail panel for the clicked item. With one
        // shown, any click closes it, and the same tween toggle serves both cases.
        if (currentFriend == -1)
        {
            PonyFriendLookManager.instance.IsActive(true);
            currentFriend = int.Parse(UIButton.current.name);
            InitInterfaceFriendInfo();
        }
		else
        {
			currentFriend = -1;
            PonyFriendLookManager.instance.IsActive(false);
        }

		
		tsFriends.Toggle();
	}
	
	private void InitInterfaceFriendInfo()
	{
	    // Previous is disabled at index 0 and next at the last friend, which keeps NextFriend and
	    // PrevFriend inside friendsArray; with one friend both are disabled.
	    if (currentFriend == 0)
	    {
	        prevFriendButton.isEnabled = false;
	    }
	    else
        {
            prevFriendButton.isEnabled = true;   
        }

        if (currentFriend == DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray.Count - 1)
        {
            nextFriendButton.isEnabled = false;
        }
        else
        {
            nextFriendButton.isEnabled = true;
        }
        
        // A friendshipLevel on the 0..1000 scale becomes a 0..1 slider value, so 500 gives 0.5.
        friendshipLevel.value = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray[currentFriend].friendshipLevel / 1000f;

        friendshipStatus.text = Localization.Get(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray[currentFriend].friendshipStatus);
		
		friendNameLabel.text = Localization.Get(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray[currentFriend].name);
		
        // Unlike the player's gender, any value other than 0 is shown as male here.
        if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray[currentFriend].sex == 0)
			friendGenderLabel.text = Localization.Get("Female");
		else
			friendGenderLabel.text = Localization.Get("Male");


		friendAgeLabel.text = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray[currentFriend].age.ToString();
		
		friendAspirationsLabel.text = Localization.Get (DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray[currentFriend].aspirations);

		friendOccupationLabel.text = Localization.Get (PWGlobal.Occupation[DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray[currentFriend].occupation]);
		
		friendMaritalStatusLabel.text = Localization.Get (DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray[currentFriend].maritalStatus);

		//filling the favourite talk topics into their labels
		string[] favouriteTalkTopic = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray[currentFriend].likesToTalkAbout.Split(new char[]{','});	
		
		// Topics are stored comma-separated. The first ones fill the labels in order, extra labels
		// are cleared and topics beyond the label count are not shown, so "a,b" with three labels
		// leaves the third one empty.
		for(int i=0; i<friendLikesToTalkAboutLabels.Length; i++)
		{
			if(i < favouriteTalkTopic.Length)
				friendLikesToTalkAboutLabels[i].text = Localization.Get(favouriteTalkTopic[i]);
			else
				friendLikesToTalkAboutLabels[i].text = string.Empty;
		}

		//filling the topics the pony doesn't like to talk about into their labels
		string[] unfavouriteTalkTopic = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray[currentFriend].doesntLikeToTalkAbout.Split(new char[]{','});	
		
		// The same filling rule applies to the disliked topics.
		for(int i=0; i<friendDoesntLikeToTalkAboutLabels.Length; i++)
		{
			if(i <unfavouriteTalkTopic.Length)
				friendDoesntLikeToTalkAboutLabels[i].text = Localization.Get(unfavouriteTalkTopic[i]);
			else
				friendDoesntLikeToTalkAboutLabels[i].text = string.Empty;
		}
        
        // Hands the friend to PonyFriendLookManager, which ToggleFriendInfo activated, to show its
        // look.
        PonyFriendLookManager.instance.SetPonyLook(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray[currentFriend]);

	}
	
	public void NextFriend()
	{
	    GameSoundsManager.instance.PlaySound("buttonClick", 0f, false);
		// Relies on the button states set in InitInterfaceFriendInfo to keep the index within
		// friendsArray.
		currentFriend++;
		InitInterfaceFriendInfo();
	}
	
	public void PrevFriend()
	{
		GameSoundsManager.instance.PlaySound("buttonClick", 0f, false);
        // Index 0 disables the previous button, so this only runs from index 1 or more.
        currentFriend--;
		InitInterfaceFriendInfo();
	}

	public void UpdateStat(string statType)
	{
		//checking which kind of statistic it is and updating it
		if(statType == "likesToTalkAbout")
		{
			int favouriteTopicIndex = -1; //index of the highest rated dialog topic
			int favouriteTopicRating = 0; //highest rating of a dialog topic
			//checking what are the favourite dialog path talks
			for(int i=0; i<DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].dialogTopics.Length; i++)
			{ 
				// A rating wins only if it is strictly above the best so far, so a topic needs a
				// rating above 0 and ties keep the earliest index; ratings {0,3,3} select index 1.
				if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].dialogTopics[i] > favouriteTopicRating)
				{
					favouriteTopicIndex = i;
					favouriteTopicRating = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].dialogTopics[i]; 	
				}
			}
			
			//checking whether any dialog topic was rated at all
			if(favouriteTopicIndex != -1)
			{
				// The winning index is looked up in PWGlobal.Topics, so dialogTopics and Topics
				// share indexing.
				DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].likesToTalkAbout = PWGlobal.Topics[favouriteTopicIndex];
			}
			else
			{
				DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].likesToTalkAbout = "None";
			}
		}
		else if(statType == "favouriteAndDislikedPony")
		{
			// Both searches start from 200. A favourite needs a friendship level above 200 and a
			// disliked pony one below 200; otherwise the result stays "None".
			favouritePony = "None";
			dislikedPony = "None";
			currentFavouritePonyMaxValue = 200;
			currentDislikedPonyMinValue = 200;
			
			// The five location arrays are scanned in turn and share the running bounds in the
			// fields. With levels 150, 250 and 180 the pony at 250 becomes the favourite and the
			// one at 150 the disliked pony; on ties the pony scanned first is kept.
			CheckPoniesAI(DataManager.instance.gc.poniesAI.poniesAICity);
			CheckPoniesAI(DataManager.instance.gc.poniesAI.poniesAIPark);
			CheckPoniesAI(DataManager.instance.gc.poniesAI.poniesAIEntCenter);
			CheckPoniesAI(DataManager.instance.gc.poniesAI.poniesAIPonds);
			CheckPoniesAI(DataManager.instance.gc.poniesAI.poniesAIForest);
			
			DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].favouritePony = favouritePony;
			DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].dislikedPony = dislikedPony;
		}
	}
	
	private void CheckPoniesAI(PonyAI[] array)
	{
		for (int i=0; i<array.Length; i++)
		{
			// Strict comparisons update the shared running maximum and minimum; a pony exactly at
			// the current bound changes nothing.
			if (array[i].friendshipLevel > currentFavouritePonyMaxValue)
			{
				favouritePony = array[i].name;
				currentFavouritePonyMaxValue = array[i].friendshipLevel;
			}
			if (array[i].friendshipLevel < currentDislikedPonyMinValue)
			{
				dislikedPony = array[i].name;
				currentDislikedPonyMinValue = array[i].friendshipLevel;
			}
		}
	}
}
