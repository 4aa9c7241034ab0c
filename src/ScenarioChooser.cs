/*
 * Drives the new-game setup screen: choosing a scenario, a farm and, for the couple scenario, up
 * to two ponies, then writing the new save. Awake lists the existing saves to pick the next
 * four-digit gameId and creates that id's avatar folder. Toggle handlers read their choice from
 * the toggle's object name into currentScenario, farmType or
 * PonyCreatorManager.instance.currentPonyIndex, and CheckIfYouCanPlay enables Play once enough
 * ponies exist. LoadNextLevel calls SaveData, which fills pony data per scenario, builds the
 * GameContainer and writes it as gameId_Save_timestamp.xml, then starts the fade to loading.
 */
using UnityEngine;
using PreviewLabs;
using System.IO;
using System.Collections.Generic;
using System;

public class ScenarioChooser : MonoBehaviour
{
    public static ScenarioChooser instance;

    public UILabel currentFarm;

    public TweenPosition farmChooserTP, farmChooserTitleTP;

    public GameObject ponyListInCoupleScenario;

    public GameObject playButton, loadingPanel;

    private bool isFarmsExpanded = false;

    /// <summary>
    /// The chosen scenario as the int of PWGlobal.ScenarioType; SaveData and CheckIfYouCanPlay
    /// branch on it.
    /// </summary>
    public int currentScenario;

    /// <summary>
    /// Container for the new game: Awake sets its gameId, and SaveData fills the rest and
    /// serializes it.
    /// </summary>
    [HideInInspector]
    public GameContainer gc;

    public PonyAIGenerator ponyAIGenerator;

    /// <summary>
    /// While this is true, LoadNextLevel does nothing.
    /// </summary>
    public bool inTransition = false;

    /// <summary>
    /// Set by OnFarmChoose and copied into the save's info.
    /// </summary>
    private int farmType;
    private string savePath;
    private string avatarsPath;
    private string[] files;
    private string[] filesNames;
    private string[] parts;
    /// <summary>
    /// Parsed names of the existing saves; in SaveData their count is the position the new save
    /// takes in name order.
    /// </summary>
    private List<SaveName> saveNameData;

    void Awake()
    {
        instance = this;

        savePath = Application.persistentDataPath + Path.DirectorySeparatorChar + "Save";
        avatarsPath = Application.persistentDataPath + Path.DirectorySeparatorChar + "Avatars";

        // On first launch there is no Save folder yet: it is made here, so the list below reads
        // an empty folder and SaveData has a folder to write the new game to.
        Directory.CreateDirectory(savePath);
        //wczytywanie profili do nadania id profilu
        LoadSavedGamesList();

        // The next id is one past the id of the last file in name order, so a last save of 0003
        // gives 0004, and no saves gives 0000.
        if (files.Length == 0)
        {
            gc.gameId = "0000";
        }
        else
        {
            gc.gameId = (int.Parse(saveNameData[files.Length - 1].gameId) + 1).ToString("D4");
        }

        // Each game's avatars go in a folder named by its gameId.
        if (!Directory.Exists(avatarsPath + Path.DirectorySeparatorChar + gc.gameId))
        {
            Directory.CreateDirectory(avatarsPath + Path.DirectorySeparatorChar + gc.gameId);
        }
    }

    void Update()
    {
    }

    public void OnScenarioChoose()
    {
        bool state = UIToggle.current.value;
        if (state)
        {
            // The toggle's object name is the ScenarioType number. Freeplay folds the farm chooser
            // away, and every other scenario unfolds it.
            PWGlobal.ScenarioType scen = (PWGlobal.ScenarioType)(int.Parse(UIToggle.current.name));

            if (scen == PWGlobal.ScenarioType.FREEPLAY)
            {
                ExpandFarms(false);
            }
            else
            {
                ExpandFarms(true);
            }

            currentScenario = (int)scen;
            // Play readiness depends on the scenario, so it is rechecked after each change.
            CheckIfYouCanPlay();
        }
    }

    void ExpandFarms(bool forward)
    {
        // Unfolding starts the chooser at once and delays the title by the chooser's duration, so
        // the title follows it; folding reverses that order. The isFarmsExpanded flag skips calls
        // that would repeat the current state.
        if (forward && !isFarmsExpanded)
        {
            farmChooserTP.delay = 0;
            farmChooserTP.PlayForward();
            farmChooserTitleTP.delay = farmChooserTP.duration;
            farmChooserTitleTP.PlayForward();
            isFarmsExpanded = true;
        }
        else if (!forward && isFarmsExpanded)
        {
            farmChooserTP.delay = farmChooserTitleTP.duration;
            farmChooserTitleTP.delay = 0;
            farmChooserTP.PlayReverse();
            farmChooserTitleTP.PlayReverse();
            isFarmsExpanded = false;
        }
    }

    public void CheckIfYouCanPlay()
    {
        int ponyCount = PonyCreatorManager.instance.GetPonyCount();

        // The button and its icon are switched together.
        UIButton playButtonComponent = playButton.GetComponent<UIButton>();
        DisabledIcon disabledIcon = playButton.GetComponentInChildren<DisabledIcon>();

        int minPony;

        // The couple scenario needs two ponies before Play is enabled. All other scenarios need one.
        if (currentScenario == (int)PWGlobal.ScenarioType.COUPLE)
        {
            minPony = 2;
        }
        else
        {
            minPony = 1;
        }

        if (ponyCount >= minPony)
        {
            playButtonComponent.isEnabled = true;
            disabledIcon.IsEnabled = true;
        }
        else
        {
            playButtonComponent.isEnabled = false;
            disabledIcon.IsEnabled = false;
        }
    }

    public void RefreshPonyList()
    {
        int count = PonyCreatorManager.instance.GetPonyCount();

        // Shows and fills one list item per pony; items must be named PonyItem0, PonyItem1 and so
        // on, with ZAddPony as the add button.
        GameObject addButton = ponyListInCoupleScenario.transform.FindChild("ZAddPony").gameObject;

        for (int i = 0; i < count; i++)
        {
            GameObject ponyItem = ponyListInCoupleScenario.transform.FindChild("PonyItem" + i).gameObject;
            if (!ponyItem.activeSelf)
            {
                ponyItem.SetActive(true);
            }

            ponyItem.transform.FindChild("Label").GetComponent<UILabel>().text = PonyCreatorManager.instance.ponies[i].name;
            UISprite sexIcon = ponyItem.transform.FindChild("SexIcon").GetComponent<UISprite>();
            UISprite occupationIcon = ponyItem.transform.FindChild("OccupationIcon").GetComponent<UISprite>();

            if (PonyCreatorManager.instance.ponies[i].sex == (int)PWGlobal.PonySex.FEMALE)
            {
                sexIcon.spriteName = "icon_woman";
            }
            else
            {
                sexIcon.spriteName = "icon_man";
            }

            SetOccupationIcon(PonyCreatorManager.instance.ponies[i].occupation, occupationIcon);

            GameObject xButton = ponyItem.transform.FindChild("Delete").gameObject;

            // With two ponies the list is full, so the add button hides and each item shows its
            // delete button; with one pony the add button shows and deletion is hidden.
            if (count == 2)
            {
                addButton.SetActive(false);
                xButton.SetActive(true);
            }
            else
            {
                xButton.SetActive(false);
                addButton.SetActive(true);
            }
        }

        // Checks the item of the pony being edited, which needs an item named after
        // currentPonyIndex.
        ponyListInCoupleScenario.transform.FindChild("PonyItem" + PonyCreatorManager.instance.currentPonyIndex).GetComponent<UIToggle>().value = true;

        ponyListInCoupleScenario.GetComponent<UIGrid>().repositionNow = true;
    }

    private void SetOccupationIcon(int occupation, UISprite occupationIcon)
    {
        // Only the three farm occupations set a sprite; any other value leaves the icon unchanged.
        switch (occupation)
        {
            case (int)PWGlobal.PonyOccupationFarm.SALESMAN:
                occupationIcon.spriteName = "icon_salesman";
                break;

            case (int)PWGlobal.PonyOccupationFarm.COOK:
                occupationIcon.spriteName = "icon_chef";
                break;

            case (int)PWGlobal.PonyOccupationFarm.BARBER:
                occupationIcon.spriteName = "icon_barber";
                break;
        }
    }

    public void OnFarmChoose()
    {
        bool state = UIToggle.current.value;
        if (state)
        {
            // Toggle names 0, 1 and 2 pick forest, lake and river, setting both the localized
            // label and farmType; other names change nothing.
            switch (UIToggle.current.name)
            {
                case "0":
                    currentFarm.text = Localization.Get("Forest");
                    farmType = (int)PWGlobal.FarmType.FOREST;
                    break;
                case "1":
                    currentFarm.text = Localization.Get("Lake");
                    farmType = (int)PWGlobal.FarmType.LAKE;
                    break;
                case "2":
                    currentFarm.text = Localization.Get("River");
                    farmType = (int)PWGlobal.FarmType.RIVER;
                    break;
            }
        }
    }

    public void OnPonyChoose()
    {
        bool state = UIToggle.current.value;
        if (state)
        {
            string toggleName = UIToggle.current.name;
            // The index is the last character of the toggle name, so PonyItem1 gives 1; only
            // single-digit indices are read.
            PonyCreatorManager.instance.currentPonyIndex = int.Parse(toggleName.Substring(toggleName.Length - 1));
        }
    }

	public void DeletePony(GameObject sender)
	{
        string itemName = sender.transform.parent.name;
        // The list holds two items, so 1 minus the index names the other one: deleting 0 hides the
        // delete button of item 1, and the reverse.
        int currentPonyIndex = int.Parse(itemName.Substring(itemName.Length - 1));

        //wyłączenie przycisku X drugiej ponki
        sender.transform.parent.parent.FindChild("PonyItem" + (1 - currentPonyIndex)).FindChild("Delete").gameObject.SetActive(false);

        //jeżeli usuwam 1 ponkę, zmieniam ponkę 2 na 1 z jej danymi
        if (currentPonyIndex == 0)
        {
			// When the first pony goes, the second moves into slot 0 and the two item names swap,
			// so the remaining item becomes PonyItem0 and the deleted one PonyItem1; slot 1 is
			// then reset in both cases.
			PonyCreatorManager.instance.ponies[0] = PonyCreatorManager.instance.ponies[1];
            sender.transform.parent.parent.FindChild("PonyItem" + 1).transform.name = "PonyItem" + 0;
            sender.transform.parent.name = "PonyItem" + 1;
		}

		//czyszczenie ponki 2
		PonyCreatorManager.instance.ponies[1] = new Pony();
		
		//zapalenie tego co powinno byc gotowe
		UIToggle[] toggles = ponyListInCoupleScenario.GetComponentsInChildren<UIToggle>();
			
		// PonyItem0 is checked. Each other toggle is forced off by briefly allowing none to be
		// checked, then the flag is restored.
		foreach (UIToggle u in toggles)
		{
            if (u.name == "PonyItem" + 0)
				u.value = true;
			else
			{
				u.optionCanBeNone = true;
				u.value = false;
				u.optionCanBeNone = false;
			}
		}

		// The add button returns and the deleted item hides; editing goes back to pony 0 and sex
		// change is unblocked.
		sender.transform.parent.parent.FindChild("ZAddPony").gameObject.SetActive(true);
        sender.transform.parent.gameObject.SetActive(false);
		PonyCreatorManager.instance.currentPonyIndex = 0;
		PonyCreatorManager.instance.isSexChangeBlocked = false;
		
		ponyListInCoupleScenario.GetComponent<UIGrid>().repositionNow = true;
		CheckIfYouCanPlay();
	}

    public void RotateIcon()
    {
        bool state = UIToggle.current.value;
        if (state)
        {
            // Every rotation tween on the checked toggle's icon restarts from its beginning.
            GameObject go = UIToggle.current.transform.FindChild("Checkmark/Icon").gameObject;
            TweenRotation[] trs = go.GetComponents<TweenRotation>();
            for (int i = 0; i < trs.Length; i++)
            {
                trs[i].ResetToBeginning();
                trs[i].PlayForward();
            }
        }
    }

    public void LoadNextLevel()
    {
        if (!inTransition)
        {
            // The save is written before the fade, and the fader is given the name of the method
            // to run next.
            SaveData();
            SceneFadeInOut.instance.FadeToBlack("ShowLoadingPonyCreator");
        }
    }

    public void ShowLoading()
    {
        loadingPanel.SetActive(true);
        // Shows the loading panel and fades in, with LoadFarm named as the next step.
        SceneFadeInOut.instance.FadeToClear("LoadFarm");
    }

	public void SaveData()
	{
        // The new save's id is one past the last, so in name order it lands at the end. Its
        // position therefore equals the count of saves listed in Awake, and that position becomes
        // the active profile.
        ProfilesManager.currentSelectedIndex = saveNameData.Count;
        PreviewLabs.PlayerPrefs.SetInt("ActiveProfile", ProfilesManager.currentSelectedIndex);
        PreviewLabs.PlayerPrefs.Flush();

        DateTime date = DateTime.Now;
        // ddMMyyyy_HHmmss gives the eight- and six-digit parts that LoadSavedGamesList splits back
        // out.
        string timestamps = date.ToString("ddMMyyyy_HHmmss");
        
        Weather weather = new Weather();
        weather.startTime = 0.5f;

        // Only the couple scenario prepares two ponies; every other scenario prepares one.
        int numOfPonies = 1;
        if (currentScenario == (int)PWGlobal.ScenarioType.COUPLE)
        {
            numOfPonies = 2;
        }

        // Each scenario raises two stats to 200 (freeplay raises none) and sets an aspiration; the
        // couple is also set as married.
        for (int i = 0; i < numOfPonies; i++)
        {
            if (currentScenario == (int)PWGlobal.ScenarioType.SINGLE)
            {
                PonyCreatorManager.instance.ponies[i].beauty = 200;
                PonyCreatorManager.instance.ponies[i].sociability = 200;
                PonyCreatorManager.instance.ponies[i].aspirations = "ASPIRATION_RELATIONS";
            }
            else if (currentScenario == (int)PWGlobal.ScenarioType.COUPLE)
            {
                PonyCreatorManager.instance.ponies[i].knowledge = 200;
                PonyCreatorManager.instance.ponies[i].sociability = 200;
                PonyCreatorManager.instance.ponies[i].maritalStatus = "MS_MARRIED";
                PonyCreatorManager.instance.ponies[i].marriedSince = gc.info.dateTimeInfo;
                PonyCreatorManager.instance.ponies[i].aspirations = "ASPIRATION_FAMILY";
            }
            else if (currentScenario == (int)PWGlobal.ScenarioType.MILLIONAIRE)
            {
                PonyCreatorManager.instance.ponies[i].knowledge = 200;
                PonyCreatorManager.instance.ponies[i].sociability = 200;
                PonyCreatorManager.instance.ponies[i].aspirations = "ASPIRATION_MONEY";
            }
            else if (currentScenario == (int)PWGlobal.ScenarioType.SPORTSCHAMPION)
            {
                PonyCreatorManager.instance.ponies[i].condition = 200;
                PonyCreatorManager.instance.ponies[i].sociability = 200;
                PonyCreatorManager.instance.ponies[i].aspirations = "ASPIRATION_SPORTSCHAMPION";
            }
            else if (currentScenario == (int)PWGlobal.ScenarioType.FREEPLAY)
            {
                PonyCreatorManager.instance.ponies[i].aspirations = "ASPIRATION_FREEDOM";
            }
            
            // The birthday, marriedSince and the AI generation read gc.info.dateTimeInfo before
            // gc.info is replaced below. startAge is a random whole number from 12 to 17, since
            // the int overload of Random.Range excludes its upper bound.
            PonyCreatorManager.instance.ponies[i].birthday = gc.info.dateTimeInfo;
            PonyCreatorManager.instance.ponies[i].startAge = UnityEngine.Random.Range(12, 18);
            PonyCreatorManager.instance.ponies[i].age = PonyCreatorManager.instance.ponies[i].startAge;
        }

        if (currentScenario == (int)PWGlobal.ScenarioType.COUPLE)
        {
            // The couple scenario stores the whole pony array; others store only the first pony.
            gc.ponies = PonyCreatorManager.instance.ponies;
        }
        else
        {
            gc.ponies = new Pony[1] { PonyCreatorManager.instance.ponies[0] };
        }

        //zapisywanie PonyAI
        gc.poniesAI = ponyAIGenerator.GeneratePonies(gc.info.dateTimeInfo);

        // Starting money is 10000 and the weather start time 0.5; the profile name comes from the
        // creator's input field.
        GeneralInfo info = new GeneralInfo();
        info.profileName = PonyCreatorManager.instance.profileInput.value;
        info.scenarioType = currentScenario;
        info.money = 10000;
        info.farmType = farmType;
        info.weather = weather;
        gc.info = info;

        DataManager.gameIdToLoad = gc.gameId;//do szybkiego zapisywania
        
        // The file name joins gameId, Save and the timestamp, the pattern both save listings
        // parse: 0004_Save_ followed by the timestamp, for example.
        string filename = gc.gameId + "_Save_" + timestamps + ".xml";
        string xmlString = XmlSerializationHelper.SerializeObject(gc, typeof(GameContainer));
        XmlSerializationHelper.CreateXML(xmlString, savePath, filename);
	}

    /// <summary>
    /// Relies on Awake having created the Save folder, so files is set before Awake reads its
    /// length.
    /// </summary>
    public void LoadSavedGamesList()
    {
        saveNameData = new List<SaveName>();

        if (Directory.Exists(savePath))
        {
            files = Directory.GetFiles(savePath);
            // Sorted by name, so the last file has the highest id whatever order the file system
            // lists them in.
            Array.Sort(files, StringComparer.Ordinal);
            filesNames = new string[files.Length];

            for (int i = 0; i < files.Length; i++)
            {
                filesNames[i] = Path.GetFileNameWithoutExtension(files[i]);
                // Parsed the same way as in ProfilesManager: the id, a skipped part, eight date
                // digits and six time digits.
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
    }
}
