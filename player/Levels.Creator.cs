using UnityEngine;

/// <summary>The pony creator.</summary>
public static partial class Levels
{
	/// <summary>The body-part options offered for blanket, tattoo and glasses: -1 (none) and 0-4.</summary>
	public const int PartOptions = 5;

	/// <summary>
	/// Three panels: the pony (name, profile, sex, occupation, Edit, Next, Back), its looks (colour
	/// and part options) and the scenario (scenarios 0-5, farms, the couple's pony list, Play).
	/// </summary>
	static void BuildPonyCreator()
	{
		MainCamera();
		Add<SceneFadeInOut>("SceneFadeInOut");
		Add<MusicManager>("MusicManager");
		Add<DataManager>("DataManager");

		PonyCreatorManager creator = Add<PonyCreatorManager>("PonyCreatorManager");
		creator.gameObject.AddComponent<AudioSource>();
		creator.podest = Obj("Podest");
		creator.loadingParticles = Add<ParticleEmitter>("LoadingParticles");
		creator.titlePanel = Obj("UI/TitlePanel");
		Tween<TweenPosition>("UI/TitlePanel", null, null);
		creator.scenarioTitle = Obj("UI/ScenarioTitle");
		Tween<TweenPosition>("UI/ScenarioTitle", null, null);
		creator.firstPanel = CreatorPanel("UI/FirstPanel", creator);
		creator.secondPanel = CreatorPanel("UI/SecondPanel", creator);
		creator.thirdPanel = CreatorPanel("UI/ThirdPanel", creator);

		// The first panel: the pony's name and the profile's, sex, occupation, and on to the looks
		// or the scenario.
		creator.nameInput = Add<UIInput>("UI/FirstPanel/NameInput");
		creator.profileInput = Add<UIInput>("UI/FirstPanel/ProfileInput");
		creator.sexRoot = Obj("UI/FirstPanel/Sex");
		foreach (string sex in new[] { "Female", "Male" })
		{
			Toggle("UI/FirstPanel/Sex/" + sex, creator, "OnSexChange", 11);
			Add<BoxCollider>("UI/FirstPanel/Sex/" + sex);
		}
		creator.occupationRoot = Obj("UI/FirstPanel/Occupation");
		foreach (PWGlobal.PonyOccupationFarm occupation in System.Enum.GetValues(typeof(PWGlobal.PonyOccupationFarm)))
		{
			Toggle("UI/FirstPanel/Occupation/" + (int)occupation, creator, "OnChangeOccupation", 12);
		}
		creator.editButton = Button("UI/FirstPanel/Buttons/EditButton", creator, "EditPonyButtonClick").gameObject;
		creator.nextButton = IconButton("UI/FirstPanel/Buttons/NextButton", creator, "NextButtonClick").gameObject;
		creator.nextButton.AddComponent<BoxCollider>();
		Message("UI/FirstPanel/Buttons/BackButton", creator.gameObject, "BackButtonClick");
		creator.loadIndicator = Obj("UI/FirstPanel/LoadIndicator");

		// The second panel: which look to change, its colour and its part options.
		foreach (string option in new[] { "furColor", "hairColor", "tailColor", "blanketType", "tattooType", "glassesType" })
		{
			Toggle("UI/SecondPanel/Options/" + option, creator, "OnChangeGeneralOption", 13);
		}
		Message("UI/SecondPanel/Buttons/BackButton", creator.gameObject, "BackButtonClick");
		creator.windowBackground = Obj("UI/SecondPanel/Window");
		Add<UISprite>("UI/SecondPanel/Window");
		Tween<TweenHeight>("UI/SecondPanel/Window", null, null);
		creator.colorPicker = ColorPickerAt("UI/SecondPanel/ColorPicker", 256);
		creator.options = Obj("UI/SecondPanel/Parts");
		Tween<TweenScale>("UI/SecondPanel/Parts", null, null);
		Tween<TweenPosition>("UI/SecondPanel/Parts", null, null);
		creator.blanketsRoot = OptionsRoot("UI/SecondPanel/Parts/Blankets", creator, -1, PartOptions, 14);
		creator.tattoosRoot = OptionsRoot("UI/SecondPanel/Parts/Tattoos", creator, -1, PartOptions, 15);
		creator.glassesRoot = OptionsRoot("UI/SecondPanel/Parts/Glasses", creator, -1, PartOptions, 16);

		// The pony on its stand, turned by dragging, and its portrait.
		PonyRotator rotator = Add<PonyRotator>("PonyRotator");
		rotator.cursors = new[] { new Texture2D(2, 2), new Texture2D(2, 2), new Texture2D(2, 2) };
		ScreenShotManager shots = Add<ScreenShotManager>("ScreenShotManager");
		shots.scCamera = Add<Camera>("ScreenShotManager/Camera");
		// Next also takes the avatar, once NextButtonClick has put the pony in its screenshot pose.
		EventDelegate.Add(creator.nextButton.GetComponent<UIButton>().onClick, new EventDelegate(shots, "TakeHiResShot"));

		// The third panel: scenario, farm, the couple's ponies and Play.
		ScenarioChooser chooser = Add<ScenarioChooser>("ScenarioChooser");
		PonyAIGenerator generator = Add<PonyAIGenerator>("PonyAIGenerator");
		generator.furColors = new[] { new Color(1f, 0.8f, 0.9f), new Color(0.8f, 0.9f, 1f), new Color(1f, 1f, 0.8f) };
		generator.hairColors = new[] { Color.red, Color.blue, Color.yellow };
		generator.tailColors = new[] { Color.magenta, Color.green, Color.cyan };
		generator.glassesColors = new[] { Color.black, Color.white };
		chooser.ponyAIGenerator = generator;
		for (int i = 0; i <= (int)PWGlobal.ScenarioType.FREEPLAY; i++)
		{
			string path = "UI/ThirdPanel/Scenarios/" + i;
			Toggle(path, chooser, "OnScenarioChoose", 17);
			EventDelegate.Add(Add<UIToggle>(path).onChange, new EventDelegate(chooser, "RotateIcon"));
			Add<TweenRotation>(path + "/Checkmark/Icon").enabled = false;
		}
		chooser.farmChooserTP = Tween<TweenPosition>("UI/ThirdPanel/FarmChooser", null, null);
		chooser.farmChooserTitleTP = Tween<TweenPosition>("UI/ThirdPanel/FarmChooserTitle", null, null);
		chooser.currentFarm = Add<UILabel>("UI/ThirdPanel/FarmChooserTitle/CurrentFarm");
		for (int i = 0; i <= (int)PWGlobal.FarmType.RIVER; i++)
		{
			Toggle("UI/ThirdPanel/FarmChooser/" + i, chooser, "OnFarmChoose", 18);
		}
		chooser.ponyListInCoupleScenario = Obj("UI/ThirdPanel/PonyList");
		chooser.ponyListInCoupleScenario.AddComponent<UIGrid>();
		for (int i = 0; i < 2; i++)
		{
			string item = "UI/ThirdPanel/PonyList/PonyItem" + i;
			Toggle(item, chooser, "OnPonyChoose", 19);
			Add<UILabel>(item + "/Label");
			Add<UISprite>(item + "/SexIcon");
			Add<UISprite>(item + "/OccupationIcon");
			Message(item + "/Delete", chooser.gameObject, "DeletePony");
			Obj(item).SetActive(false);
		}
		Button("UI/ThirdPanel/PonyList/ZAddPony", creator, "AddNewPony");
		chooser.playButton = IconButton("UI/ThirdPanel/Buttons/PlayButton", chooser, "LoadNextLevel").gameObject;
		chooser.playButton.AddComponent<BoxCollider>();
		Message("UI/ThirdPanel/Buttons/BackButton", creator.gameObject, "BackButtonClick");
		chooser.loadingPanel = Obj("UI/LoadingPanel");
		chooser.loadingPanel.SetActive(false);
	}

	/// <summary>A creator panel with its paired alpha and position tweens, both ending the transition.</summary>
	static GameObject CreatorPanel(string path, PonyCreatorManager creator)
	{
		Tween<TweenAlpha>(path, creator, "TransitionFinished");
		Tween<TweenPosition>(path, creator, "TransitionFinished");
		return Obj(path);
	}
}
