/*
 * Lists saved games as selectable profiles in the main menu and deletes them. Deleting keeps save
 * files, avatar folders and list items numbered without gaps. LoadSavedGamesList reads file names
 * from the Save folder, LoadSaves deserializes each into a GameContainer, LoadProfiles turns those
 * into Profile entries, and RefreshProfilesList builds one UI item per entry, named by its list
 * position. Item names, list positions, profileDict keys, file id prefixes and avatar folder names
 * all share that index, and the click handlers parse it back from item names. A delete removes the
 * file and avatar folder, then renumbers the rest and rewrites their stored gameId.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PreviewLabs;
using System.IO;
using System;

public class ProfilesManager : MonoBehaviour {

	public static ProfilesManager instance;
    /// <summary>
    /// Position in the profile list of the selected profile, or -1 for none; it is static, so
    /// ScenarioChooser can set it to the position a new save will take.
    /// </summary>
    public static int currentSelectedIndex = -1;

	public List<Profile> profiles;
    public GameObject profileItem;
    public GameObject contentTable;
	public UIButton selectButton;
    public GameObject noProfilesLabel;

    [HideInInspector]
    public string gameIdToLoad;
    [HideInInspector]
    public List<GameContainer> saves;
    
    /// <summary>
    /// Once the save count reaches this value, LoadSavedGamesList switches the new-game button off.
    /// </summary>
    private int maxProfiles = 5;
    /// <summary>
    /// SelectButtonClick and GetCurrentProfileName look up the selected profile through this by its
    /// position string.
    /// </summary>
    private Dictionary<string, Profile> profileDict;
    /// <summary>
    /// List items in the same order as profiles, so YesButtonClick removes by the item's index and
    /// UpdateGameObjectsNames renames by position.
    /// </summary>
    private List<GameObject> saveGo;
    private string savePath;
    private string avatarsPath;
    /// <summary>
    /// Save file paths and their extensionless names from the last LoadSavedGamesList call, in name
    /// order; LoadSaves and LocateAndDeleteFile index into them by position.
    /// </summary>
    private string[] files;
    private string[] filesNames;
    private string[] parts;
    private List<SaveName> saveNameData;

	private void Awake()
	{
		instance = this;

        // Save files live in Save, and each profile's avatar folder under Avatars is named by its
        // four-digit id.
        savePath = Application.persistentDataPath + Path.DirectorySeparatorChar + "Save";
        avatarsPath = Application.persistentDataPath + Path.DirectorySeparatorChar + "Avatars";
	}

	// Use this for initialization
	void Start () 
    {
        // Nothing is selected yet, so the select button and its icon start disabled.
        selectButton.isEnabled = false;
        selectButton.transform.FindChild("Icon").GetComponent<DisabledIcon>().IsEnabled = false;
	}
	
    /// <summary>
    /// LoadSavedGamesList fills saves before LoadProfiles converts them. With a remembered
    /// selection, gameIdToLoad is then taken from the save at that position, which needs
    /// currentSelectedIndex to be below the save count.
    /// </summary>
    public void InitAndLoadProfiles()
    {
        LoadSavedGamesList();

        if (profiles != null)
        {
            RefreshProfilesList();
        }

        LoadProfiles();

        if (currentSelectedIndex != -1)
        {
            gameIdToLoad = saves[currentSelectedIndex].gameId;
        }
    }

	// Update is called once per frame
	void Update () 
    {

	}

    public void RefreshProfilesList()
    {
        if (contentTable.transform.childCount > 0)
        {
            // Destroy takes effect at the end of the frame, so childCount does not shrink while
            // this loop runs and every old item is reached.
            for (int i = 0; i < contentTable.transform.childCount; i++)
            {
                Destroy(contentTable.transform.GetChild(i).gameObject);
            }
        }

        if (profiles.Count == 0)
        {
            noProfilesLabel.SetActive(true);
        }
        else
        {
            saveGo = new List<GameObject>();
            noProfilesLabel.SetActive(false);
            
            for (int i = 0; i < profiles.Count; i++)
            {
                GameObject go = Instantiate(profileItem, Vector3.zero, Quaternion.identity) as GameObject;
                go.transform.parent = contentTable.transform;
                go.transform.position = Vector3.zero;
                go.transform.localScale = Vector3.one;

                // The item's name is its list position; ChangeSelection and YesButtonClick parse
                // it back as the index.
                go.name = i.ToString();

                saveGo.Add(go);

                // The delete, yes and no buttons send their named message to this manager, and
                // each handler receives the button object as sender.
                UIButtonMessage deleteBtn = go.transform.FindChild("DeleteRoot/DeleteButton").GetComponent<UIButtonMessage>();
                deleteBtn.target = gameObject;
                deleteBtn.functionName = "DeleteButtonClick";

                UIButtonMessage yesBtn = go.transform.FindChild("DeleteRoot/YesNo/YesButton").GetComponent<UIButtonMessage>();
                yesBtn.target = gameObject;
                yesBtn.functionName = "YesButtonClick";

                UIButtonMessage noBtn = go.transform.FindChild("DeleteRoot/YesNo/NoButton").GetComponent<UIButtonMessage>();
                noBtn.target = gameObject;
                noBtn.functionName = "NoButtonClick";

                go.transform.FindChild("Name").GetComponent<UILabel>().text = profiles[i].name;
                // Progress is kept as a percentage and the slider takes 0 to 1, so 45 becomes
                // 0.45.
                go.transform.FindChild("ScenarioProgress").GetComponent<UISlider>().value = profiles[i].scenarioProgress / 100f;
                UISprite scenarioIcon = go.transform.FindChild("ScenarioIcon").GetComponent<UISprite>();
                // Scenario types 0 to 5 each map to an icon; any other value leaves the prefab's
                // sprite as it is.
                switch (profiles[i].scenarioType)
                {
                    case 0:
                        scenarioIcon.spriteName = "tutorial_mission";
                        break;
                    case 1:
                        scenarioIcon.spriteName = "single_mission";
                        break;
                    case 2:
                        scenarioIcon.spriteName = "couple_mission";
                        break;
                    case 3:
                        scenarioIcon.spriteName = "sportschampions_mission";
                        break;
                    case 4:
                        scenarioIcon.spriteName = "millionaire_mission";
                        break;
                    case 5:
                        scenarioIcon.spriteName = "freeplay_mission";
                        break;
                }

                UIToggle toggle = go.GetComponentInChildren<UIToggle>();
                // optionCanBeNone lets the toggle be switched off, so every item starts
                // unselected; ChangeSelection then runs on each change.
                toggle.optionCanBeNone = true;
                toggle.value = false;  
                EventDelegate ev = new EventDelegate(this, "ChangeSelection");
                toggle.onChange.Add(ev);

                // Asks the grid to lay out the new items on its next update.
                contentTable.GetComponent<UIGrid>().repositionNow = true;
            }
        }
    }

    public void LoadProfiles()
    {
        // Profiles are rebuilt from scratch out of saves, which LoadSavedGamesList must have
        // filled; id is parsed from the four-digit gameId, so "0003" gives 3.
        profiles = new List<Profile>();

        int count = saves.Count;
        profileDict = new Dictionary<string, Profile>();

        for (int i = 0; i < count; i++)
        {
            Profile profile = new Profile();
            profile.id = int.Parse(saves[i].gameId);
            profile.name = saves[i].info.profileName;
            profile.scenarioType = saves[i].info.scenarioType;
            profile.scenarioProgress = saves[i].info.scenarioProgress;
            profiles.Add(profile);

            // The key is the list position as a string, not the gameId. A delete rebuilds the keys.
            profileDict.Add(i.ToString(), profile);
        }

        RefreshProfilesList();
    }

    public void ClearSelection()
    {
        // Every item toggle is switched off, then the select button is disabled since nothing is
        // chosen.
        UIToggle[] toggles = contentTable.GetComponentsInChildren<UIToggle>();
        
        for (int i = 0; i < toggles.Length; i++)
        {
            toggles[i].value = false;
        }

        selectButton.isEnabled = false;
        selectButton.transform.FindChild("Icon").GetComponent<DisabledIcon>().IsEnabled = false;
    }

	public void ChangeSelection()
	{
        // UIToggle.current is the toggle whose change fired this handler.
        bool state = UIToggle.current.value;

        if (state)
        {
            selectButton.isEnabled = true;
            // The toggle's object name is parsed as the list position. The choice is stored as
            // ActiveProfile and flushed at once, and gameIdToLoad follows the save at that
            // position.
            currentSelectedIndex = int.Parse(UIToggle.current.name);
            PreviewLabs.PlayerPrefs.SetInt("ActiveProfile", currentSelectedIndex);
            PreviewLabs.PlayerPrefs.Flush();
            selectButton.transform.FindChild("Icon").GetComponent<DisabledIcon>().IsEnabled = true;
            gameIdToLoad = saves[currentSelectedIndex].gameId;
        }
        else
        {
            selectButton.isEnabled = false;
            selectButton.transform.FindChild("Icon").GetComponent<DisabledIcon>().IsEnabled = false;
        }
	}

    private void DeleteButtonClick(GameObject sender)
    {
        // Ignored while a menu transition runs. Otherwise it shows the yes/no pair, shrinks the
        // delete button and slides the pair in, registering MainMenuManager.TransitionFinished on
        // each tween's finish.
        if (!MainMenuManager.instance.inTransition)
        {
            GameObject yesNo = sender.transform.parent.FindChild("YesNo").gameObject;
            yesNo.SetActive(true);
            sender.GetComponent<TweenScale>().Toggle();

            TweenPosition[] tps = yesNo.GetComponentsInChildren<TweenPosition>();
            for (int i = 0; i < tps.Length; i++)
            {
                tps[i].onFinished.Add(new EventDelegate(MainMenuManager.instance, "TransitionFinished"));
                tps[i].PlayForward();
            }

            MainMenuManager.instance.inTransition = true;
        }
    }

    void YesButtonClick(GameObject sender)
    {
        // The button sits three levels below the list item, whose name is its list position.
        int index = int.Parse(sender.transform.parent.parent.parent.name);

        // The deleted profile was the active one, so the selection is cleared and persisted as -1,
        // continue is turned off and the shown characters are cleared.
        if (index == MainMenuManager.instance.profileIndex)
        {
            currentSelectedIndex = -1;
            PreviewLabs.PlayerPrefs.SetInt("ActiveProfile", currentSelectedIndex);
            PreviewLabs.PlayerPrefs.Flush();
            MainMenuManager.instance.profileIndex = -1;
            MainMenuManager.instance.isContinueEnabled = false;
            MainMenuManager.instance.SwitchContinueButton(false);
            CharactersManagerMainMenu.instance.ClearCharacters();
        }
        else if (index < MainMenuManager.instance.profileIndex)
        {
            // Deleting an entry above the active one moves it up one place, so both stored indices
            // drop by one: active 3, delete 1, and active becomes 2.
            currentSelectedIndex--;
            PreviewLabs.PlayerPrefs.SetInt("ActiveProfile", currentSelectedIndex);
            PreviewLabs.PlayerPrefs.Flush();
            MainMenuManager.instance.profileIndex--;
        }

        selectButton.isEnabled = false;
        selectButton.transform.FindChild("Icon").GetComponent<DisabledIcon>().IsEnabled = false;

        // The item leaves saveGo and is destroyed; Destroy is deferred, so its name can still be
        // read below.
        saveGo.RemoveAt(index);
        Destroy(sender.transform.parent.parent.parent.gameObject);
        profiles.Remove(profileDict[index.ToString()]);
        // The keys are rebuilt so they match the positions left.
        profileDict.Clear();
        for (int i = 0; i < profiles.Count; i++)
        {
            profileDict.Add(i.ToString(), profiles[i]);
        }

        contentTable.GetComponent<UIGrid>().repositionNow = true;
        string id = sender.transform.parent.parent.parent.name;
        // The file is deleted and renumbered first, then the avatar folder; both take the deleted
        // item's old position as the id.
        LocateAndDeleteFile(id);
        LocateAndDeleteDirectory(id);

        // With the last profile gone, refreshing shows the no-profiles label.
        if (profiles.Count == 0)
        {
            RefreshProfilesList();
        }
    }

    void NoButtonClick(GameObject sender)
    {
        if (!MainMenuManager.instance.inTransition)
        {
            // Both yes/no tweens reverse, their container hides once the no tween's duration has
            // passed, and the delete button grows back.
            sender.transform.parent.FindChild("YesButton").GetComponent<TweenPosition>().PlayReverse();
            sender.transform.GetComponent<TweenPosition>().PlayReverse();
            StartCoroutine(WaitAndReset(sender.transform.GetComponent<TweenPosition>().duration, sender));

            sender.transform.parent.parent.FindChild("DeleteButton").GetComponent<TweenScale>().Toggle();

            MainMenuManager.instance.inTransition = true;
        }
    }

    /// <summary>
    /// Hides the yes/no container after the reverse tween has had time to finish.
    /// </summary>
    IEnumerator WaitAndReset(float delay, GameObject sender)
    {
        yield return new WaitForSeconds(delay);
        sender.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Applies the selected profile: copies its name to the profile label, makes it
    /// MainMenuManager's active profile, loads its pony, enables continue and goes back.
    /// </summary>
    private void SelectButtonClick(GameObject sender)
    {
        UILabel profileNameToChange = MainMenuManager.instance.profileNamePanel.transform.FindChild("TopRight/NameLabel").GetComponent<UILabel>();
        // Needs a selection, since profileDict only has keys for positions 0 and up.
        Profile profile = profileDict[currentSelectedIndex.ToString()];
        profileNameToChange.text = profile.name;
        MainMenuManager.instance.profileIndex = currentSelectedIndex;
        MainMenuManager.instance.LoadPony();
        MainMenuManager.instance.ShowProfileName(false);
        MainMenuManager.instance.isContinueEnabled = true;
        MainMenuManager.instance.SwitchContinueButton(true);
        MainMenuManager.instance.BackButtonClick(sender);
    }

    public void LoadSavedGamesList()
    {
        saveNameData = new List<SaveName>();
        // Until the first game is saved there is no Save folder, and so no saves to list.
        files = new string[0];

        if (Directory.Exists(savePath))
        {
            files = Directory.GetFiles(savePath);
            // Sorted by name, so position i is id i whatever order the file system lists them in.
            Array.Sort(files, StringComparer.Ordinal);
            filesNames = new string[files.Length];

            for (int i = 0; i < files.Length; i++)
            {
                filesNames[i] = Path.GetFileNameWithoutExtension(files[i]);
                // Each name must have at least four underscore-separated parts: the id, a skipped
                // part, eight digits of day, month and year, and six digits of hours, minutes and
                // seconds, as ScenarioChooser.SaveData writes them.
                parts = filesNames[i].Split('_');
                SaveName saveName = new SaveName();
                saveName.gameId = parts[0];
                saveName.day = parts[2].Substring(0, 2);
                saveName.month = parts[2].Substring(2, 2);
                saveName.year = parts[2].Substring(4, 4);
                saveName.hour = parts[3].Substring(0, 2);
                saveName.minute = parts[3].Substring(2, 2);
                saveName.second = parts[3].Substring(4, 2);
                saveNameData.Add(saveName);
            }
        }

        LoadSaves();

        // Fewer than five saves leaves room for a new game; five or more switches the button off.
        if (saves.Count < maxProfiles)
        {
            MainMenuManager.instance.SwitchNewGameButton(true);
        }
        else
        {
            MainMenuManager.instance.SwitchNewGameButton(false);
        }
    }

    public void LoadSaves()
    {
        saves = new List<GameContainer>();

        // This uses files and filesNames from the last LoadSavedGamesList call, so it must run
        // after it. If the Save folder is missing, files is empty.
        for (int i = 0; i < files.Length; i++)
        {
            string filename = filesNames[i] + ".xml";
            // Each save is read as XML text from the Save folder and deserialized, so saves[i]
            // matches files[i].
            string xmlString = XmlSerializationHelper.LoadXML(savePath, filename);
            GameContainer gameContainer = (GameContainer)XmlSerializationHelper.DeserializeObject(xmlString, typeof(GameContainer));
            saves.Add(gameContainer);
        }
    }

    private void LocateAndDeleteFile(string id)
    {
        int indexToDelete = int.Parse(id);
        // files[indexToDelete] is the path at that position from the last listing; after it is
        // deleted, the remaining files are renumbered.
        File.Delete(files[indexToDelete]);
        UpdateIndexesInFiles();
    }

    private void LocateAndDeleteDirectory(string id)
    {
        int indexToDelete = int.Parse(id);
        // The avatar folder name is the id padded to four digits, so position 2 maps to "0002";
        // the folder is removed with its contents.
        Directory.Delete(avatarsPath + Path.DirectorySeparatorChar + indexToDelete.ToString("D4"), true);
        UpdateIndexesInAvatars();
    }

    private void UpdateIndexesInAvatars()
    {
        // Each folder found is moved to the name of its position in this listing, so the ids close
        // up after a delete. A folder that already has that name is left alone, and an IO failure
        // is logged while the loop goes on.
        String[] dirs = Directory.GetDirectories(avatarsPath + Path.DirectorySeparatorChar);

        for (int i = 0; i < dirs.Length; i++)
        {
            String newPath = avatarsPath + Path.DirectorySeparatorChar + i.ToString("D4");

            try
            {
                if (dirs[i] != newPath)
                {
                    Directory.Move(dirs[i], newPath);
                }
            }
            catch (IOException ioE)
            {
                Debug.Log(ioE + string.Empty);
            }
        }
    }

    private void UpdateIndexesInFiles()
    {
        // Lists the files again after the delete, so position i is the i-th remaining file in name
        // order, and renames each to id i while keeping its timestamp. With 0000, 0001 and 0002
        // where 0001 is deleted, 0002 becomes 0001.
        LoadSavedGamesList();

        for (int i = 0; i < files.Length; i++)
        {
            string path = savePath + Path.DirectorySeparatorChar + i.ToString("D4") + "_Save_" + saveNameData[i].day + saveNameData[i].month +
                saveNameData[i].year + "_" + saveNameData[i].hour + saveNameData[i].minute + saveNameData[i].second + ".xml";
            File.Move(files[i], path);
        }
        //wywolanie funkcji do aktualizacji
        UpdateGameIdInFiles();
    }

    private void UpdateGameIdInFiles()
    {
        // Relists and reloads the renamed files, then writes each container back under the same
        // file name with gameId set to its position, so the id inside the XML matches the file
        // name.
        LoadSavedGamesList();

        for (int i = 0; i < saves.Count; i++)
        {
            saves[i].gameId = i.ToString("D4");
            string filename = filesNames[i] + ".xml";
            string xmlString = XmlSerializationHelper.SerializeObject(saves[i], typeof(GameContainer));
            XmlSerializationHelper.CreateXML(xmlString, savePath, filename);
        }

        UpdateGameObjectsNames();
    }

    private void UpdateGameObjectsNames()
    {
        // The remaining list items take their new positions as names, so later clicks parse the
        // right index.
        if (saveGo.Count > 0)
        {
            for (int i = 0; i < saveGo.Count; i++)
            {
                saveGo[i].name = i.ToString();
            }
        }
    }

    public string GetCurrentProfileName()
    {
        // Returns the selected profile's name, or an empty string when none is selected.
        if (currentSelectedIndex != -1)
        {
            Profile profile = profileDict[currentSelectedIndex.ToString()];
            return profile.name;
        }
        else
        {
            return string.Empty;
        }
    }
}
