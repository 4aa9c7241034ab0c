/*
 * Runs a character-creation screen: it builds a pony model through CharacterGenerator, lets
 * toggles and a color slider change its parts and colors, and moves between three UI panels. Each
 * part choice goes through ChangeConfig, which rewrites the generator's '|'-separated config
 * string and clears usingLatestConfig. Update then rebuilds the model once the generator reports
 * ConfigReady, and reapplies the colors, the collider and the sex lock. Two Pony records live in
 * ponies, selected by currentPonyIndex: CreatePony fills a slot, UpdatePony copies the editor
 * fields back into it, and WaitAndRefreshPony reloads them. The panel buttons check inTransition
 * and set it; TransitionFinished clears it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PonyCreatorManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; each new instance overwrites it, so only the most recent one is
    /// reachable.
    /// </summary>
    public static PonyCreatorManager instance;

    // Global variables and game objects for view creation
    private CharacterGenerator ponyGenerator;
    /// <summary>
    /// The model on display. Update replaces it when a new pony is requested and otherwise rebuilds
    /// it in place; the handlers below rotate, move and tint it.
    /// </summary>
    public GameObject pony;
    public GameObject podest;
    /// <summary>
    /// Created with two slots in Start. A slot counts as created only when it is non-null and has a
    /// non-null name. Slot 0 is the first pony and AddNewPony uses slot 1.
    /// </summary>
    public Pony[] ponies;
    /// <summary>
    /// Part indices into the CharacterGenerator.sortedElements lists, with -1 meaning the part is
    /// absent; ParsePonyLook refreshes them from the generator after each load.
    /// </summary>
    public int fur;
    public int hair;
    public int tail;
    public int blanket;
    public int cilia;
    public int glasses;
    public int tattoo;
    public int eyes;
    /// <summary>
    /// 0 selects the Female toggle and any other value the Male one; OnSexChange keeps it equal to
    /// the fur index.
    /// </summary>
    public int sex;
    public int occupation;
    /// <summary>
    /// Each part color is kept as a Color and an HSBColor. CreatePony sets both, while
    /// OnChangeColor and WaitAndRefreshPony update only the Color, which is the one
    /// ShowColorOnSlider and SetPonyColors read.
    /// </summary>
    public Color furColor;
    public HSBColor furHSBColor;
    public Color hairColor;
    public HSBColor hairHSBColor;
    public Color tailColor;
    public HSBColor tailHSBColor;
    public Color glassesColor;
    public HSBColor glassesHSBColor;
    public GameObject editButton;
    public GameObject loadIndicator;
    public GameObject nextButton;
    public UIInput nameInput;
    public UIInput profileInput;
    public GameObject options;
    public GameObject colorPicker;
    public GameObject windowBackground;
    public GameObject sexRoot;
    public GameObject occupationRoot;
    public GameObject blanketsRoot;
    public GameObject tattoosRoot;
    public GameObject glassesRoot;
    public GameObject firstPanel;
    public GameObject secondPanel;
    public GameObject thirdPanel;
    public GameObject titlePanel;
    public GameObject scenarioTitle;
    /// <summary>
    /// Filled in Start from the panel, options, color picker and window objects.
    /// </summary>
    public TweenAlpha firstPanelTA;             // optimalization purpose
    public TweenPosition firstPanelTP;          // optimalization purpose
    public TweenAlpha secondPanelTA;            // optimalization purpose
    public TweenPosition secondPanelTP;         // optimalization purpose
    public TweenAlpha thirdPanelTA;             // optimalization purpose
    public TweenPosition thirdPanelTP;          // optimalization purpose
    public TweenScale colorPickerTS;            // optimalization purpose
    public TweenScale optionsTS;                // optimalization purpose
    public TweenPosition optionsTP;             // optimalization purpose
    public TweenHeight windowTH;                // optimalization purpose
    /// <summary>
    /// Maps a part name to the material name paired with it in the generator config. SetColorOnPony
    /// tints only parts listed here.
    /// </summary>
    public Dictionary<string, string> ponyMaterials;
    /// <summary>
    /// False means the generator holds a config that the displayed model does not show yet.
    /// ChangeConfig and WaitAndRefreshPony clear it, and Update sets it when it rebuilds.
    /// </summary>
    private bool usingLatestConfig;
    /// <summary>
    /// When true, Update destroys the model and generates a new GameObject instead of rebuilding
    /// the existing one. It starts true so the first build creates the model, and RefreshPonyModel
    /// raises it again.
    /// </summary>
    private bool newPonyRequested = true;
    /// <summary>
    /// These two flags tell BackButtonClick which panel is showing: the second is the edit panel
    /// and the third is the one reached by NextButtonClick. When neither is set, the first panel is
    /// showing.
    /// </summary>
    private bool isSecondPanelActive = false;
    private bool isThirdPanelActive = false;
    /// <summary>
    /// Lowered while SelectDetailOptionsAndSex sets toggles in code, so OnSexChange and
    /// OnChangeDetailOption leave the config alone during that time.
    /// </summary>
    private bool canChangeConfig = true;
    /// <summary>
    /// CreatePony sets it to (0, 245, 0). It is used for new models and as the furColor target in
    /// RotatePonyToOption.
    /// </summary>
    private Vector3 defaultRotation;
    /// <summary>
    /// Name of the last general-option toggle switched on; it picks the part that OnChangeColor and
    /// OnChangeDetailOption change. While it is null, their switches match no case.
    /// </summary>
    private string currentOption;
    public int currentPonyIndex = 0;
    /// <summary>
    /// When true, Update disables the colliders under sexRoot after every rebuild; AddNewPony sets
    /// it.
    /// </summary>
    public bool isSexChangeBlocked;
    public ParticleEmitter loadingParticles;
    /// <summary>
    /// The ScreenShot pose places the model for the third panel. ponyPrevRotation stores its
    /// rotation before that move, so WaitAndRefreshPony can restore it together with
    /// ponyStartPosition.
    /// </summary>
    public Vector3 ponyStartPosition;
    public Vector3 ponyStartRotation;
    public Vector3 ponyPrevRotation;
    public Vector3 ponyScreenShotPosition;
    public Vector3 ponyScreenShotRotation;
    /// <summary>
    /// Set by the panel buttons when they start tweens. EditPonyButtonClick, NextButtonClick,
    /// BackButtonClick and AddNewPony ignore clicks while it is set.
    /// </summary>
    public bool inTransition = false;
    /// <summary>
    /// Set by Update after the first build; NextButtonClick does nothing until then.
    /// </summary>
    private bool characterLoaded;               // changed to prevent multiple creation of another pony

    void Awake()
    {
        // Set in Awake so the reference exists before any Start method in the scene runs.
        instance = this;

        // do not show computer mouse pointer
        if (PWUtilities.IsMobile())
            Screen.showCursor = false;
    }

    private void Start()
    {
        SceneFadeInOut.instance.FadeToClear("null");
        colorPickerTS = colorPicker.GetComponent<TweenScale>();
        optionsTS = options.GetComponent<TweenScale>();
        optionsTP = options.GetComponent<TweenPosition>();
        windowTH = windowBackground.GetComponent<TweenHeight>();
        firstPanelTA = firstPanel.GetComponent<TweenAlpha>();
        firstPanelTP = firstPanel.GetComponent<TweenPosition>();
        secondPanelTA = secondPanel.GetComponent<TweenAlpha>();
        secondPanelTP = secondPanel.GetComponent<TweenPosition>();
        thirdPanelTA = thirdPanel.GetComponent<TweenAlpha>();
        thirdPanelTP = thirdPanel.GetComponent<TweenPosition>();
        // Next stays disabled until OnInputKey finds both the name and the profile filled in.
        nextButton.GetComponentInChildren<DisabledIcon>().IsEnabled = false;
        nextButton.GetComponent<UIButton>().isEnabled = false;
        // Both inputs share one delegate, so a change in either one checks the Next button again.
        EventDelegate keyChange = new EventDelegate(this, "OnInputKey");
        nameInput.onChange.Add(keyChange);
        profileInput.onChange.Add(keyChange);
        ponies = new Pony[2];
        // Builds the first pony in slot 0 as female (sex 0). The coroutine waits for
        // CharacterGenerator before using it.
        StartCoroutine(CreatePony(currentPonyIndex, 0));
    }

    /// <summary>
    /// Applies a pending config. It runs only when a generator exists, a change is pending and the
    /// generator reports ConfigReady, so each pending change leads to one rebuild.
    /// </summary>
    private void Update()
    {
        // apply changes
        if (ponyGenerator == null)
            return;

        if (usingLatestConfig)
            return;

        if (!ponyGenerator.ConfigReady)
            return;

        // Marked as applied before the rebuild; any later ChangeConfig clears it and causes
        // another pass.
        usingLatestConfig = true;

        if (newPonyRequested)
        {
            // A requested new pony replaces the old GameObject completely. Otherwise the existing
            // object is passed to Generate to be rebuilt.
            Destroy(pony);
            pony = ponyGenerator.Generate();
            // PonyRotator turns only an object tagged "Player".
            pony.tag = "Player";
            pony.transform.eulerAngles = defaultRotation;
            newPonyRequested = false;
        }
        else
            pony = ponyGenerator.Generate(pony);

        characterLoaded = true;

        editButton.SetActive(true);
        loadIndicator.SetActive(false);
        ActivateParticles(false);
        // A new pony gets its CapsuleCollider; a pony regenerated in place keeps the one it has.
        if (pony.GetComponents<CapsuleCollider>().Length == 0)
            AddColliderToPony();
        // The material map is rebuilt before SetPonyColors so the new materials get the stored
        // colors back.
        CreateMaterialsDictionaryWithParams(ponyGenerator.GetConfig());
        SetPonyColors();
        // The sex lock and the slider position are reapplied after every rebuild.
        BlockSexChanging(isSexChangeBlocked);
        ShowColorOnSlider(currentOption);
    }

    /// <summary>
    /// Adds a capsule collider in the model's local space, with its centre 0.6 above the origin,
    /// radius 0.6 and height 1.4. pony.collider is cast to CapsuleCollider to reach the component
    /// just added.
    /// </summary>
    private void AddColliderToPony()
    {
        pony.AddComponent<CapsuleCollider>();
        CapsuleCollider collider = (CapsuleCollider)pony.collider;
        collider.center = new Vector3(0, 0.6f, 0);
        collider.radius = 0.6f;
        collider.height = 1.4f;
    }

    /// <summary>
    /// Coroutine that loads a slot into the generator. A slot that is null or has no name gets a
    /// new Pony with the given sex, random hues and a random start config; a named slot is rebuilt
    /// from its stored customizedPonyLook. In both cases the model is then queued for a new build
    /// and the toggles are synced. Callers are Start (slot 0, sex 0) and AddNewPony (slot 1,
    /// opposite sex).
    /// </summary>
    private IEnumerator CreatePony(int index, int sex)
    {
        ActivateParticles(true);

        // A slot whose name is still null has never been saved by UpdatePony, so it is created
        // from scratch.
        if (ponies[index] == null || ponies[index].name == null)
        {
            // first creation
            ponies[index] = new Pony();
            ponies[index].sex = sex;
            this.sex = sex;

            // set default HSBColor
            furHSBColor = new HSBColor(UnityEngine.Random.Range(0.0f, 1.0f), 0.45f, 1f);
            furColor = furHSBColor.ToColor();
            glassesHSBColor = new HSBColor(UnityEngine.Random.Range(0.0f, 1.0f), 1f, 1f);
            glassesColor = glassesHSBColor.ToColor();
            tailHSBColor = new HSBColor(UnityEngine.Random.Range(0.0f, 1.0f), 1f, 1f);
            tailColor = tailHSBColor.ToColor();
            hairHSBColor = new HSBColor(UnityEngine.Random.Range(0.0f, 1.0f), 1f, 1f);
            hairColor = hairHSBColor.ToColor();

            while (!CharacterGenerator.ReadyToUse)
                yield return 0;  // wait until it s safe to use CharacterGenerator
            // The start config has a random blanket, glasses and tattoo. RefreshPonyModel sets
            // fur, cilia and hair from the sex afterwards.
            ponyGenerator = CharacterGenerator.CreateWithConfig(PrepareStartPonyConfig());
            ponies[index].customizedPonyLook = ponyGenerator.GetConfig();
            // Parsed right away so the blanket, glasses and tattoo fields match the random config.
            CreateMaterialsDictionaryWithParams(ponies[index].customizedPonyLook);
            ParsePonyLook(ponyGenerator.charCustomLook);
        }
        else
        {
            while (!CharacterGenerator.ReadyToUse)
                yield return 0;  // wait until it s safe to use CharacterGenerator
            ponyGenerator = CharacterGenerator.CreateWithConfig(ponies[index].customizedPonyLook);
        }

        defaultRotation = new Vector3(0, 245, 0);
        // RefreshPonyModel runs ChangeConfig on fur, cilia and hair, which queues a rebuild that
        // Update performs once the config is ready; the part fields are then read back from it.
        RefreshPonyModel();
        ParsePonyLook(ponyGenerator.charCustomLook);
        SelectDetailOptionsAndSex();
        // ChangeConfig inside RefreshPonyModel already writes to ponies[currentPonyIndex]. That
        // slot matches index because both callers set the index to it beforehand.
        currentPonyIndex = index;
    }

    /// <summary>
    /// Reapplies the stored hair, tail, glasses and fur colors to the parts present in
    /// ponyMaterials. Any other key is skipped by the switch.
    /// </summary>
    private void SetPonyColors()
    {
        foreach (KeyValuePair<string, string> entry in ponyMaterials)
        {
            switch (entry.Key)
            {
                case "hair":
                    SetColorOnPony(entry.Key, hairColor);
                    break;
                case "tail":
                    SetColorOnPony(entry.Key, tailColor);
                    break;
                case "glasses":
                    SetColorOnPony(entry.Key, glassesColor);
                    break;
                case "fur":
                    SetColorOnPony(entry.Key, furColor);
                    break;
            }
        }
    }

    public void OnInputKey()
    {
        // Next is enabled only when both fields are non-empty; whitespace counts as content. The
        // Icon child's DisabledIcon is switched together with the button.
        if (nameInput.value.Length == 0 || profileInput.value.Length == 0)
        {
            nextButton.GetComponent<UIButton>().isEnabled = false;
            nextButton.transform.Find("Icon").GetComponent<DisabledIcon>().IsEnabled = false;
        }
        else
        {
            nextButton.GetComponent<UIButton>().isEnabled = true;
            nextButton.transform.Find("Icon").GetComponent<DisabledIcon>().IsEnabled = true;
        }
    }

    /// <summary>
    /// Callback for the sex toggles. It acts only for the toggle being switched on, only when a
    /// model exists, and only when canChangeConfig is true. Female sets cilia 0, fur 0 and hair 0;
    /// Male sets cilia -1, which removes them, fur 1 and hair 5. Update applies all three changes
    /// in one rebuild, because all three calls finish before it runs.
    /// </summary>
    public void OnSexChange()
    {
        bool active = UIToggle.current.value;
        string type = UIToggle.current.name;

        if (pony && active && canChangeConfig)
        {
            switch (type)
            {
                case "Female":
                    cilia = 0; ChangeConfig("cilia", cilia);
                    // sex takes the fur index, so fur and sex hold the same 0 or 1.
                    fur = 0; sex = fur;
                    ChangeConfig("fur", sex);

                    hair = 0;
                    ChangeConfig("hair", 0);
                    ponies[currentPonyIndex].sex = 0;
                    break;
                case "Male":
                    cilia = -1; ChangeConfig("cilia", cilia);
                    fur = 1; sex = fur;
                    ChangeConfig("fur", sex);

                    hair = 5;
                    ChangeConfig("hair", 5);
                    ponies[currentPonyIndex].sex = 1;
                    break;
            }
        }
    }

    /// <summary>
    /// State true disables the colliders under sexRoot, so the sex toggles no longer receive clicks
    /// but stay visible; false enables them again.
    /// </summary>
    public void BlockSexChanging(bool state)
    {
        Collider[] colliders = sexRoot.GetComponentsInChildren<Collider>();

        foreach (Collider collider in colliders)
            collider.enabled = !state;
    }

    /// <summary>
    /// Makes the UI toggles match the current fields. All detail, sex and occupation toggles are
    /// cleared, then the toggles named after occupation, blanket, tattoo, glasses and the sex are
    /// switched on. canChangeConfig is lowered for the whole method, so the callbacks these
    /// assignments trigger do not rewrite the config.
    /// </summary>
    private void SelectDetailOptionsAndSex()
    {
        canChangeConfig = false;

        // deactivate all of the toggles so you can unselect one toggle at all
        UIToggle[] detailToggles = options.GetComponentsInChildren<UIToggle>(true);

        foreach (UIToggle toggle in detailToggles)
        {
            toggle.optionCanBeNone = true;
            toggle.value = false;
            // Restored right away so user clicks still cannot leave a group with nothing selected.
            toggle.optionCanBeNone = false;
        }

        // and some other toggles for thieir ancestors
        UIToggle[] sexToggles = sexRoot.GetComponentsInChildren<UIToggle>(true);

        foreach (UIToggle toggle in sexToggles)
        {
            toggle.optionCanBeNone = true;
            toggle.value = false;
            toggle.optionCanBeNone = false;
        }

        UIToggle[] occupationToggles = occupationRoot.GetComponentsInChildren<UIToggle>(true);

        foreach (UIToggle toggle in occupationToggles)
        {
            toggle.optionCanBeNone = true;
            toggle.value = false;
            toggle.optionCanBeNone = false;
        }

        // Toggles are found by their index as text: blanket 2 selects the child "2", and a value
        // of -1 selects a child named "-1".
        occupationRoot.transform.FindChild(occupation.ToString()).GetComponent<UIToggle>().value = true;
        blanketsRoot.transform.FindChild(blanket.ToString()).GetComponent<UIToggle>().value = true;
        tattoosRoot.transform.FindChild(tattoo.ToString()).GetComponent<UIToggle>().value = true;
        glassesRoot.transform.FindChild(glasses.ToString()).GetComponent<UIToggle>().value = true;

        if (sex == 0)
            sexRoot.transform.FindChild("Female").GetComponent<UIToggle>().value = true;
        else
            sexRoot.transform.FindChild("Male").GetComponent<UIToggle>().value = true;

        canChangeConfig = true;
    }

    /// <summary>
    /// Reads part/material pairs that start at odd indices of the '|'-separated config. For
    /// "|fur|m1|hair|m2", the split gives ["", fur, m1, hair, m2] and the map becomes fur→m1,
    /// hair→m2. Element 0 and an unpaired last element are ignored, and a repeated part name makes
    /// Dictionary.Add throw.
    /// </summary>
    private void CreateMaterialsDictionaryWithParams(string generatorConfig)
    {
        ponyMaterials = new Dictionary<string, string>();
        string[] configArray = generatorConfig.Split('|');

        for (int i = 1; i < (configArray.Length - 1); i++)
        {
            if ((i % 2) != 0)
            {
                string part = configArray[i];
                string material = configArray[i + 1];
                ponyMaterials.Add(part, material);
            }
        }
    }

    /// <summary>
    /// Reads name/number pairs that start at index 0. For example, "fur|1|hair|5" gives fur=1 and
    /// hair=5. Every value must parse as an int or int.Parse throws, an unpaired last token is
    /// ignored, and a repeated name makes Add throw. The key "eye" sets the eyes field.
    /// </summary>
    private void ParsePonyLook(string ponyLook)
    {
        string[] components = ponyLook.Split('|');
        Dictionary<string, int> config = new Dictionary<string, int>();

        for (int i = 0; i < (components.Length - 1); i++)
        {
            if ((i % 2) == 0)
            {
                string part = components[i];
                int value = int.Parse(components[i + 1]);
                config.Add(part, value);
            }
        }

        // Blanket, cilia, glasses and tattoo fall back to -1 (none) when absent, while eyes, fur,
        // hair and tail keep their previous values.
        if (config.ContainsKey("blanket")) blanket = config["blanket"];
        else blanket = -1;

        if (config.ContainsKey("cilia")) cilia = config["cilia"];
        else cilia = -1;

        if (config.ContainsKey("eye")) eyes = config["eye"];

        if (config.ContainsKey("fur")) fur = config["fur"];
        
        if (config.ContainsKey("glasses")) glasses = config["glasses"];
        else glasses = -1;

        if (config.ContainsKey("hair")) hair = config["hair"];

        if (config.ContainsKey("tail")) tail = config["tail"];
        
        if (config.ContainsKey("tattoo")) tattoo = config["tattoo"];
        else tattoo = -1;
    }

    /// <summary>
    /// Destroys the current model and sets fur, cilia and hair from the sex: 0/0/0 for female and
    /// 1/-1/5 for male, the same values OnSexChange uses.
    /// </summary>
    private void RefreshPonyModel()
    {
        if (pony != null)
            Destroy(pony);

        ChangeConfig("fur", sex);
        // Cilia follow the sex as in OnSexChange: a male has none.
        if (sex == 0)
            ChangeConfig("cilia", 0);
        else
            ChangeConfig("cilia", -1);

        if (sex == 0)
            ChangeConfig("hair", 0);
        else
            ChangeConfig("hair", 5);

        // Needed because the model has just been destroyed; without it Update would pass the old
        // object to Generate.
        newPonyRequested = true;
    }

    /// <summary>
    /// Callback for the option tabs; only the toggle being switched on acts. Each group sets tween
    /// durations, plays the color picker and options tweens in a chosen direction, and animates the
    /// window height to a target: 355 for colors, 395 for blanket and tattoo, and 476 for glasses.
    /// </summary>
    public void OnChangeGeneralOption()
    {
        if (UIToggle.current.value)
        {
            switch (UIToggle.current.name)
            {
                case "tailColor":
                case "hairColor":
                case "furColor":
                    // set duration time of color selector sliding in um...
                    colorPickerTS.duration = 0.3f;
                    optionsTS.duration = 0.1f;
                    optionsTP.duration = 0.3f;
                    colorPickerTS.PlayReverse();                                    // hide together
                    optionsTS.PlayReverse();                                        // hide together
                    optionsTP.PlayReverse();                                        // hide together

                    // also set duration time and play background animation
                    if (windowTH.direction == AnimationOrTween.Direction.Reverse)
                    {
                        windowTH.from = windowBackground.GetComponent<UISprite>().height;
                        windowTH.to = 355;
                        windowTH.PlayForward();
                    }
                    else
                    {
                        windowTH.from = 355;
                        windowTH.to = windowBackground.GetComponent<UISprite>().height;
                        windowTH.PlayReverse();
                    }
                    break;

                case "blanketType":
                case "tattooType":
                    // set duration time of color selector sliding in um...
                    colorPickerTS.duration = 0.3f;
                    optionsTS.duration = 0.3f;
                    optionsTP.duration = 0.3f;
                    colorPickerTS.PlayForward();                                    // hide together
                    optionsTS.PlayForward();                                        // hide together
                    optionsTP.PlayForward();                                        // hide together

                    // also set duration time and play background animation
                    if (windowTH.direction == AnimationOrTween.Direction.Forward)
                    {
                        windowTH.from = 395;
                        windowTH.to = windowBackground.GetComponent<UISprite>().height;
                        windowTH.PlayReverse();
                    }
                    else
                    {
                        windowTH.from = windowBackground.GetComponent<UISprite>().height;
                        windowTH.to = 395;
                        windowTH.PlayForward();
                    }
                    break;

                case "glassesType":
                    // set duration time of color selector sliding in um...
                    colorPickerTS.duration = 0.3f;
                    optionsTS.duration = 0.3f;
                    optionsTP.duration = 0.3f;
                    colorPickerTS.PlayReverse();                                    // hide together
                    optionsTS.PlayForward();                                        // hide together
                    optionsTP.PlayReverse();                                        // hide together

                    // also set duration time and play background animation
                    if (windowTH.direction == AnimationOrTween.Direction.Reverse)
                    {
                        windowTH.from = windowBackground.GetComponent<UISprite>().height;
                        windowTH.to = 476;
                        windowTH.PlayForward();
                    }
                    else
                    {
                        windowTH.from = 476;
                        windowTH.to = windowBackground.GetComponent<UISprite>().height;
                        windowTH.PlayReverse();
                    }

                    break;
            }

            // The toggle's name becomes the option that later color and detail changes apply to.
            currentOption = UIToggle.current.name;
            ShowColorOnSlider(currentOption);
            ShowTypeOptions(currentOption);
            RotatePonyToOption(currentOption);
        }
    }

    /// <summary>
    /// Uses iTween to ease the model to a yaw chosen per option over 1.5 s. An unknown option adds
    /// no rotation entry, and nothing is rotated when there is no model.
    /// </summary>
    private void RotatePonyToOption(string option)
    {
        Hashtable property = new Hashtable();
        property.Add("easeType", iTween.EaseType.easeOutExpo);
        property.Add("time", 1.5f);

        switch (option)
        {
            case "tailColor":
                property.Add("rotation", new Vector3(0, 350, 0));
                break;

            case "hairColor":
                property.Add("rotation", new Vector3(0, 350, 0));
                break;

            case "furColor":
                property.Add("rotation", defaultRotation);
                break;

            case "blanketType":
                property.Add("rotation", new Vector3(0, 290, 0));
                break;

            case "tattooType":
                property.Add("rotation", new Vector3(0, 290, 0));
                break;

            case "glassesType":
                property.Add("rotation", new Vector3(0, 203, 0));
                break;
        }

        if (pony)
            iTween.RotateTo(pony, property);
    }

    /// <summary>
    /// Moves the color slider to the hue of the stored color for the option; glasses use the
    /// glassesType option. Hues are in the 0–1 range, the same range CreatePony draws them from.
    /// Any other option leaves the slider unchanged.
    /// </summary>
    public void ShowColorOnSlider(string option)
    {
        switch (option)
        {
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
    /// Hides the three type lists and shows only the one for the given option; the color options
    /// leave all three hidden.
    /// </summary>
    public void ShowTypeOptions(string option)
    {
        // hide all of type optoins
        blanketsRoot.SetActive(false);
        glassesRoot.SetActive(false);
        tattoosRoot.SetActive(false);

        // show him only if it is necessary
        switch (option)
        {
            case "blanketType":
                blanketsRoot.SetActive(true);
                break;

            case "tattooType":
                tattoosRoot.SetActive(true);
                break;

            case "glassesType":
                glassesRoot.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Tints the part for currentOption and stores the color, so SetPonyColors after a rebuild and
    /// UpdatePony keep it. Fur saturation is forced to 0.45: pure red (1, 0, 0) becomes hue 0,
    /// saturation 0.45, brightness 1, which is about (1, 0.55, 0.55).
    /// </summary>
    public void OnChangeColor(Color color)
    {
        if (pony)
        {
            switch (currentOption)
            {
                case "tailColor":
                    SetColorOnPony("tail", color);
                    tailColor = color;
                    break;

                case "hairColor":
                    SetColorOnPony("hair", color);
                    hairColor = color;
                    break;

                case "furColor":
                    HSBColor hsbColor = new HSBColor(color);
                    hsbColor.s = 0.45f;
                    color = hsbColor.ToColor();
                    SetColorOnPony("fur", color);
                    furColor = color;
                    break;

                case "glassesType":
                    SetColorOnPony("glasses", color);
                    glassesColor = color;
                    break;
            }
        }
    }

    /// <summary>
    /// Tints every renderer material whose name is the mapped material name followed by "
    /// (Instance) (Instance)". Other materials, and parts missing from ponyMaterials, are left
    /// unchanged.
    /// </summary>
    private void SetColorOnPony(string partOfPony, Color color)
    {
        if (pony && ponyMaterials.ContainsKey(partOfPony))
        {
            // if we wanna change pony's model we would like to see the same color as we have chosen in pony creator
            foreach (Material material in pony.renderer.materials)
            {
                if (material.name == ponyMaterials[partOfPony] + " (Instance) (Instance)")
                    material.color = color;
            }
        }
    }

    /// <summary>
    /// Occupation toggles are named by their number. The value is only stored here and reaches the
    /// slot through UpdatePony.
    /// </summary>
    public void OnChangeOccupation()
    {
        if (UIToggle.current.value)
        {
            occupation = int.Parse(UIToggle.current.name);
        }
    }

    /// <summary>
    /// Detail toggles are named by index, for example "2". That index goes to ChangeConfig for the
    /// current type option and is stored in the matching field. The callback does nothing while
    /// canChangeConfig is false.
    /// </summary>
    public void OnChangeDetailOption()
    {
        if (UIToggle.current.value && canChangeConfig)
        {
            int value = int.Parse(UIToggle.current.name);

            switch (currentOption)
            {
                case "blanketType":
                    ChangeConfig("blanket", value);
                    blanket = value;
                    break;

                case "tattooType":
                    ChangeConfig("tattoo", value);
                    tattoo = value;
                    break;

                case "glassesType":
                    ChangeConfig("glasses", value);
                    glasses = value;
                    // Tints the current model now; SetPonyColors in Update applies the color again
                    // after the rebuild.
                    SetColorOnPony("glasses", glassesColor);
                    break;
            }
        }
    }

    /// <summary>
    /// Rewrites one element of the generator config and queues the result. A value of -1 removes
    /// the "|element|name" pair. Otherwise value must be a valid index into
    /// sortedElements["pony"][element]; that entry's name replaces the current pair, or is appended
    /// when the element is absent. For example, "|fur|a|blanket|b" with an entry named "c" becomes
    /// "|fur|a|blanket|c". The result is also stored in ponies[currentPonyIndex], so that slot must
    /// exist.
    /// </summary>
    private void ChangeConfig(string element, int value)
    {
        string basicConfig = ponyGenerator.GetConfig();
        string configWithReplacingText;
        string replacingText;
        List<CharacterElement> list = CharacterGenerator.sortedElements["pony"][element];

        // if the config id is -1, it means that we need to disable this type of setting
        if (value == -1)
        {
            replacingText = GetReplacedElementWithValue(element, basicConfig);            

            if (replacingText.Equals(String.Empty))
                configWithReplacingText = basicConfig;
            else
                configWithReplacingText = basicConfig.Replace(replacingText, String.Empty);
        }
        else
        {
            string elementValue = list[value].name;                                         //  "123"
            string replacableText = GetReplacedElementWithValue(element, basicConfig);      //  "|blanket|0" or "blanket|0|tattoo|30" or ""
            replacingText = "|" + element + "|" + elementValue;                             //  "|blanket|123"

            if (replacableText.Equals(String.Empty))
                configWithReplacingText = basicConfig + replacingText;
            else
                configWithReplacingText = basicConfig.Replace(replacableText, replacingText);      //  "|blanket|123" or "|blanket|123|tattoo|30"
        }

        ponyGenerator.PrepareConfig(configWithReplacingText);
        ponies[currentPonyIndex].customizedPonyLook = configWithReplacingText;
        // Clearing this makes Update rebuild the model once the generator reports ConfigReady.
        usingLatestConfig = false;
    }

    /// <summary>
    /// Returns "|element|value" for the first occurrence of element, or an empty string when it
    /// does not occur. For "|fur|a|blanket|b" and "blanket", the name is found at 7 and the next
    /// '|' at 14. No '|' follows, so the end (16) is used and the result is "|blanket|b".
    /// </summary>
    private string GetReplacedElementWithValue(string element, string config)
    {
        int indexOfType = config.IndexOf(element);                  // position of "blanket" in "|...|type|slot_blanket|number|slot_number|"
        
        if (indexOfType == -1)                                      // if the blanket element doesn t exist
            return string.Empty;
        
        int indexOfPlaceBeforeType = config.IndexOf("|", indexOfType);                  // 8
        int indexOfPlaceAfterType = config.IndexOf("|", indexOfPlaceBeforeType + 1);   // 19
        
        if (indexOfPlaceAfterType == -1)    /// if we are talking about last element in genrator config
            indexOfPlaceAfterType = config.Length;                                      // from index "|" to end of the string
        
        string targetTypeValue = config.Substring(indexOfPlaceBeforeType + 1, indexOfPlaceAfterType - indexOfPlaceBeforeType - 1);  //  return "hat" from |blanket|hat|
        
        return "|" + element + "|" + targetTypeValue; //  "|blanket|hat"
    }

    /// <summary>
    /// Swaps the first panel for the edit panel by toggling both panels' alpha and position tweens,
    /// then turns the model toward the current option.
    /// </summary>
    private void EditPonyButtonClick()
    {
        if (!inTransition)
        {
            firstPanel.GetComponent<TweenAlpha>().Toggle();
            secondPanel.GetComponent<TweenAlpha>().Toggle();
            firstPanel.GetComponent<TweenPosition>().Toggle();
            secondPanel.GetComponent<TweenPosition>().Toggle();
            isSecondPanelActive = true;
            RotatePonyToOption(currentOption);

            inTransition = true;
        }
    }

    /// <summary>
    /// Copies every editor field into the slot, including the name from nameInput and the
    /// generator's current config. occupationsArray is replaced by a new list holding only
    /// occupation.
    /// </summary>
    private void UpdatePony(int ponyIndex)
    {
        ponies[ponyIndex].blanket = blanket;
        ponies[ponyIndex].cilia = cilia;
        ponies[ponyIndex].eyes = eyes;
        ponies[ponyIndex].fur = fur;
        ponies[ponyIndex].furColor = furColor;
        ponies[ponyIndex].glasses = glasses;
        ponies[ponyIndex].hair = hair;
        ponies[ponyIndex].hairColor = hairColor;
        ponies[ponyIndex].name = nameInput.value;
        ponies[ponyIndex].occupation = occupation;
        ponies[ponyIndex].occupationsArray = new List<int>();
        ponies[ponyIndex].occupationsArray.Add(occupation);
        ponies[ponyIndex].sex = sex;
        ponies[ponyIndex].tail = tail;
        ponies[ponyIndex].tailColor = tailColor;
        ponies[ponyIndex].tattoo = tattoo;
        ponies[ponyIndex].glassesColor = glassesColor;
        ponies[ponyIndex].customizedPonyLook = ponyGenerator.GetConfig();
    }

    /// <summary>
    /// Works only when no transition is running and the first model has loaded. It switches to the
    /// third panel, saves the model's rotation and moves it to the screenshot pose, hides the
    /// podest, saves the pony into its slot and tells ScenarioChooser to refresh. inTransition is
    /// set even when no model exists.
    /// </summary>
    private void NextButtonClick()
    {
        if (!inTransition && characterLoaded)
        {
            if (pony)
            {
                firstPanel.GetComponent<TweenAlpha>().Toggle();
                firstPanel.GetComponent<TweenPosition>().Toggle();
                titlePanel.GetComponent<TweenPosition>().method = UITweener.Method.EaseInOut;
                titlePanel.GetComponent<TweenPosition>().Toggle();
                thirdPanel.GetComponent<TweenAlpha>().Toggle();
                thirdPanel.GetComponent<TweenPosition>().Toggle();
                scenarioTitle.GetComponent<TweenPosition>().method = UITweener.Method.BounceIn;
                scenarioTitle.GetComponent<TweenPosition>().Toggle();
                ponyPrevRotation = pony.transform.eulerAngles;
                pony.transform.position = ponyScreenShotPosition;
                pony.transform.eulerAngles = ponyScreenShotRotation;
                podest.SetActive(false);
                UpdatePony(currentPonyIndex);
                isThirdPanelActive = true;
                ScenarioChooser.instance.RefreshPonyList();
                ScenarioChooser.instance.CheckIfYouCanPlay();
            }

            inTransition = true;
        }        
    }

    /// <summary>
    /// Goes back one step depending on the showing panel. From the edit panel it returns to the
    /// first panel and saves the pony. From the third panel it returns to the first panel and
    /// reloads a pony after 1 s. From the first panel it clears both slots and fades out to the
    /// main menu.
    /// </summary>
    private void BackButtonClick(GameObject sender)
    {
        if (!inTransition)
        {
            if (isSecondPanelActive)                                                    // editing own pony
            {
                firstPanel.GetComponent<TweenAlpha>().Toggle();
                secondPanel.GetComponent<TweenAlpha>().Toggle();
                firstPanel.GetComponent<TweenPosition>().Toggle();
                secondPanel.GetComponent<TweenPosition>().Toggle();
                isSecondPanelActive = false;
                RotatePonyToOption("furColor");
                UpdatePony(currentPonyIndex);
            }
            else if (isThirdPanelActive)                                                // another pony's edition panel
            {
                firstPanel.GetComponent<TweenAlpha>().Toggle();
                thirdPanel.GetComponent<TweenAlpha>().Toggle();
                firstPanel.GetComponent<TweenPosition>().Toggle();
                thirdPanel.GetComponent<TweenPosition>().Toggle();
                titlePanel.GetComponent<TweenPosition>().method = UITweener.Method.BounceIn;
                titlePanel.GetComponent<TweenPosition>().Toggle();
                scenarioTitle.GetComponent<TweenPosition>().method = UITweener.Method.EaseInOut;
                scenarioTitle.GetComponent<TweenPosition>().Toggle();

                // In any scenario other than 2, slot 0 is reloaded; in scenario 2 the current slot
                // stays selected.
                if (ScenarioChooser.instance.currentScenario != 2)                      //  == Sandbox
                    currentPonyIndex = 0;
                
                // name must be non-null here; an empty name leaves nameInput unchanged.
                if (!ponies[currentPonyIndex].name.Equals(String.Empty))
                    nameInput.value = ponies[currentPonyIndex].name;

                // The model reset happens 1 s after the panels start toggling.
                StartCoroutine(WaitAndRefreshPony(1.0f));
                isThirdPanelActive = false;
            }
            else
            {
                for (int i = 0; i < ponies.Length; i++)
                    ponies[i] = null;

                SceneFadeInOut.instance.FadeToBlack("LoadMainMenu");
            }

            inTransition = true;
        }
    }

    /// <summary>
    /// From the third panel, returns to the first panel and starts a pony in slot 1. It gets the
    /// opposite sex (1 - sex turns 0 into 1 and 1 into 0), and sex changes are locked. Once slot 1
    /// has a name, CreatePony reloads its stored look instead of creating a new one. This method
    /// does not set inTransition.
    /// </summary>
    public void AddNewPony()
    {
        if (!inTransition)
        {
            firstPanel.GetComponent<TweenAlpha>().Toggle();
            thirdPanel.GetComponent<TweenAlpha>().Toggle();
            firstPanel.GetComponent<TweenPosition>().Toggle();
            thirdPanel.GetComponent<TweenPosition>().Toggle();
            titlePanel.GetComponent<TweenPosition>().method = UITweener.Method.BounceIn;
            titlePanel.GetComponent<TweenPosition>().Toggle();
            scenarioTitle.GetComponent<TweenPosition>().method = UITweener.Method.EaseInOut;
            scenarioTitle.GetComponent<TweenPosition>().Toggle();
            isThirdPanelActive = false;
            currentPonyIndex = 1;
            occupation = 0;
            isSexChangeBlocked = true;
            StartCoroutine(CreatePony(currentPonyIndex, 1 - sex));
            nameInput.value = string.Empty;
            podest.SetActive(true);
        }
    }

    /// <summary>
    /// Counts slots that are non-null and have a name, the same test CreatePony uses to treat a
    /// slot as already created.
    /// </summary>
    public int GetPonyCount()
    {
        int count = 0;

        for (int i = 0; i < ponies.Length; i++)
        {
            if (ponies[i] != null && ponies[i].name != null)
                count++;
        }

        return count;
    }

    /// <summary>
    /// After the delay, puts the model back at its start pose and loads slot currentPonyIndex. Its
    /// config goes to the generator, and clearing usingLatestConfig makes Update rebuild in place,
    /// since newPonyRequested stays false. Its colors, sex and occupation are restored and the
    /// toggles are synced. The colors are set on the current materials now and applied again by
    /// Update after the rebuild.
    /// </summary>
    private IEnumerator WaitAndRefreshPony(float delay)
    {
        yield return new WaitForSeconds(delay);

        pony.transform.eulerAngles = ponyPrevRotation;
        pony.transform.position = ponyStartPosition;

        ponyGenerator.PrepareConfig(ponies[currentPonyIndex].customizedPonyLook);
        CreateMaterialsDictionaryWithParams(ponyGenerator.GetConfig());

        usingLatestConfig = false;
        glassesColor = ponies[currentPonyIndex].glassesColor;
        furColor = ponies[currentPonyIndex].furColor;
        hairColor = ponies[currentPonyIndex].hairColor;
        tailColor = ponies[currentPonyIndex].tailColor;
        sex = ponies[currentPonyIndex].sex;
        occupation = ponies[currentPonyIndex].occupation;

        SetColorOnPony("glasses", glassesColor);
        SetColorOnPony("fur", furColor);
        SetColorOnPony("hair", hairColor);
        SetColorOnPony("tail", tailColor);

        ParsePonyLook(ponyGenerator.charCustomLook);
        SelectDetailOptionsAndSex();

        podest.SetActive(true);
    }

    /// <summary>
    /// Switches the loading emitter on or off. A change from emitting to not emitting plays the
    /// attached AudioSource, and Update does this when a build finishes.
    /// </summary>
    public void ActivateParticles(bool state)
    {
        if (loadingParticles.emit && !state)
            audio.Play();

        if (loadingParticles.emit != state)
            loadingParticles.emit = state;
    }

    /// <summary>
    /// Clears the lock set by the panel buttons; until it runs, those buttons ignore clicks.
    /// </summary>
    public void TransitionFinished()
    {
        inTransition = false;
    }

    /// <summary>
    /// Builds a female start look with eyes, fur, hair and cilia at 0. Blanket, glasses and tattoo
    /// each come from Random.Range(-1, 2), which for ints gives -1, 0 or 1 because the maximum is
    /// exclusive, and -1 means none. PWUtilities turns the result into the config string.
    /// </summary>
    public string PrepareStartPonyConfig()
    {
        Pony pony = new Pony();

        pony.sex = 0;
        pony.blanket = UnityEngine.Random.Range(-1, 2);
        pony.cilia = 0;
        pony.eyes = 0;
        pony.fur = 0;
        pony.glasses = UnityEngine.Random.Range(-1, 2);
        pony.hair = 0;
        pony.tattoo = UnityEngine.Random.Range(-1, 2);

        return PWUtilities.CreateCustomizedPonyLook(pony);
    }
}
