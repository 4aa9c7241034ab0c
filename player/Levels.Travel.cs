using UnityEngine;

/// <summary>
/// Moving between places (quick travel, the buildings' and the studio's doors and their windows)
/// and the HUD windows (newspaper, statistics, achievements, map, pause) with their buttons.
/// </summary>
public static partial class Levels
{
	/// <summary>The quick travel buttons' places, in the order of their digits.</summary>
	static readonly string[] QuickTravelPlaces = { "CITY", "PARK", "PONDS", "FOREST", "EC", "FARM" };

	/// <summary>
	/// The buildings with a door in the city and the park (EnterBuilding's names), each with its
	/// opening hours (from, to; 24 is open all day).
	/// </summary>
	static readonly System.Collections.Generic.Dictionary<string, (string building, int from, int to)[]> Doors = new System.Collections.Generic.Dictionary<string, (string, int, int)[]>
	{
		{ "CITY", new[] { ("Shop", 8, 20), ("BeautySalon", 9, 19), ("Cafe", 7, 22), ("Restaurant", 11, 23), ("School", 7, 16),
			("FireBrigade", 0, 24), ("Police", 0, 24), ("Museum", 10, 18), ("Hospital", 0, 24), ("Theater", 16, 23), ("Pharmacy", 8, 20),
			("Disco", 20, 4), ("Library", 9, 18), ("Newspaper", 8, 16), ("University", 8, 18), ("Cinema", 12, 24) } },
		{ "PARK", new[] { ("Circus", 14, 22), ("Playground", 8, 20), ("SkatePark", 8, 21) } },
	};

	static partial void LocationTravel(string name)
	{
		string place = System.Linq.Enumerable.First(PWGlobal.Location, location => location.Value == name).Key;
		// Quick travel: a compass with a button per place, named by its digit, and the needle.
		QuickTravelManager travel = Add<QuickTravelManager>("UI/QuickTravel");
		travel.panel = Window("UI/QuickTravel/Panel", travel);
		travel.cnc = Add<CompasNeedleController>("UI/QuickTravel/Panel/Needle");
		travel.buttons = new UIButton[QuickTravelPlaces.Length];
		for (int i = 0; i < QuickTravelPlaces.Length; i++)
		{
			string path = "UI/QuickTravel/Panel/Buttons/" + i + QuickTravelPlaces[i];
			travel.buttons[i] = Add<UIButton>(path);
			travel.buttons[i].transform.localPosition = new Vector3(60 * i - 150, 0, 0);
			UIEventTrigger trigger = Add<UIEventTrigger>(path);
			EventDelegate.Add(trigger.onClick, new EventDelegate(travel, "TravelToLocation"));
		}
		travel.currentLocation = System.Array.IndexOf(QuickTravelPlaces, place);

		if (place == "FARM" || place == "PONDS" || place == "FOREST")
		{
			return;
		}
		// The building windows: the building's panel, its opening hours, and the refusals.
		BuildingManager building = Add<BuildingManager>("UI/BuildingManager");
		building.buildingAlpha = BuildingWindow("UI/Building/BuildingPanel");
		building.buildingOpenAlpha = BuildingWindow("UI/Building/OpenHoursPanel");
		building.infoWindowAlpha = BuildingWindow("UI/Building/InfoWindow");
		building.buttonExit = Button("UI/Building/BuildingPanel/ExitButton", building, "ExitButtonInterface");
		building.buttonExitOpenHours = Button("UI/Building/OpenHoursPanel/ExitButton", building, "ExitButtonOpenHours");
		building.buttonExitInfoWindow = Button("UI/Building/InfoWindow/ExitButton", building, "HideInfoWindow");
		foreach (UIButton exit in new[] { building.buttonExit, building.buttonExitOpenHours, building.buttonExitInfoWindow })
		{
			exit.gameObject.AddComponent<BoxCollider>();
		}
		building.buildingNameLabel = Add<UILabel>("UI/Building/BuildingPanel/NameLabel");
		building.buildingOpenNameLabel = Add<UILabel>("UI/Building/OpenHoursPanel/NameLabel");
		building.buildingOpenHoursLabel = Add<UILabel>("UI/Building/OpenHoursPanel/HoursLabel");
		building.infoLabel = Add<UILabel>("UI/Building/InfoWindow/Label");
		if (place == "EC")
		{
			return;
		}

		// The doors, each the child of its building (EnterBuilding goes by the parent's name) with
		// the part of the building panel that holds the building's own content.
		for (int i = 0; i < Doors[place].Length; i++)
		{
			string b = Doors[place][i].building;
			BuildingTeleportController door = Door("Buildings/" + b + "/Door", new Vector3(6 * i - 45, 0, 40), Doors[place][i].from, Doors[place][i].to);
			// The night's disco is for grown-ups.
			door.checkIfIsChild = b == "Disco";
			int job = PWGlobal.Buildings.ContainsKey(b) ? System.Array.IndexOf(PWGlobal.BuildingsWithWork, PWGlobal.Buildings[b]) : -1;
			door.occupType = (PWGlobal.OccupationType)Mathf.Max(job, 0);
			door.centerPanel = Obj("UI/Building/BuildingPanel/" + b);
			door.centerPanel.SetActive(false);
		}
		if (place == "CITY")
		{
			// The makeover studio lets in a happy grown-up pony; who comes back out stands before it.
			BuildingTeleportController studio = Door("Buildings/MakeoverStudio/MakeoverStudioDoor", new Vector3(-45, 0, 30), 9, 21);
			studio.makeoverStudio = true;
			studio.checkIfIsHappy = true;
			studio.checkIfIsChild = true;
			Transform spawn = Obj("Buildings/MakeoverStudio/MakeoverStudioDoor/SpawnPoint").transform;
			spawn.position = new Vector3(-45, 0, 27);
			Obj("LocationTeleportsManager").GetComponent<LocationTeleportsManager>().makeoverStudioSpawnPoint = spawn;
		}
	}

	static BuildingTeleportController Door(string path, Vector3 position, int from, int to)
	{
		BuildingTeleportController door = Add<BuildingTeleportController>(path);
		door.transform.position = position;
		door.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		door.openTimeFrom = new Vector2(from, 0);
		door.openTimeTo = to == 24 ? new Vector2(23, 59) : new Vector2(to, 0);
		return door;
	}

	/// <summary>A building window: hidden, shown by its fade.</summary>
	static TweenAlpha BuildingWindow(string path)
	{
		TweenAlpha fade = Tween<TweenAlpha>(path, null, null);
		fade.duration = 0.5f;
		Obj(path).SetActive(false);
		return fade;
	}

	/// <summary>A HUD window's panel, scaled in and out, its tween's end told to the window's manager.</summary>
	static UIPanel Window(string path, MonoBehaviour manager)
	{
		TweenScale scale = Tween<TweenScale>(path, manager, "TweenScaleFinished");
		scale.from = Vector3.zero;
		scale.duration = 0.3f;
		Obj(path).transform.localScale = Vector3.zero;
		return Add<UIPanel>(path);
	}

	static partial void LocationHud(string name)
	{
		InterfaceManager hud = Obj("UI/InterfaceManager").GetComponent<InterfaceManager>();
		hud.pauseInfo = Obj("UI/Hud/PauseInfo");
		hud.pauseInfo.SetActive(false);
		// A message for a while, and a "+n" one that rises over the HUD and goes (its prefab under
		// the inactive Prefabs).
		hud.messageLabel = Add<UILabel>("UI/Hud/Message");
		hud.floatingMsgPrefab = Obj("Prefabs/HudMessage");
		Add<UILabel>("Prefabs/HudMessage");
		TweenPosition rise = Tween<TweenPosition>("Prefabs/HudMessage", null, null);
		rise.to = new Vector3(0, 100, 0);
		rise.enabled = true;
		// The HUD's window buttons (the keys' twins) and its background, tagged to take the GUI
		// colour.
		foreach (string toggle in new[] { "ToogleAchievements", "ToogleStatistics", "ToogleScenario", "ToggleMap", "ToggleBackpack", "ToggleNewspaper", "ToggleQuickTravel", "TooglePause" })
		{
			if (toggle != "ToggleMap" || name != PWGlobal.Location["FARM"])
			{
				Button("UI/Hud/Buttons/" + toggle.Substring(6), hud, toggle).tag = "Colored";
				Add<UISprite>("UI/Hud/Buttons/" + toggle.Substring(6));
			}
		}
		Add<UISprite>("UI/Hud/Background").tag = "Colored";

		// The newspaper: news and name days, job ads, then the cinema's and theater's programmes.
		NewspaperManager news = Add<NewspaperManager>("UI/Newspaper");
		news.panel = Window("UI/Newspaper/Panel", news);
		news.pages = new[] { Obj("UI/Newspaper/Panel/Pages/0"), Obj("UI/Newspaper/Panel/Pages/1"), Obj("UI/Newspaper/Panel/Pages/2") };
		news.prevPageButton = Button("UI/Newspaper/Panel/PrevButton", news, "PrevPage");
		news.nextPageButton = Button("UI/Newspaper/Panel/NextButton", news, "NextPage");
		news.newsLabels = Labels("UI/Newspaper/Panel/Pages/0/News", 3);
		news.todayNameDayLabel = Add<UILabel>("UI/Newspaper/Panel/Pages/0/NameDays/Today");
		news.tomorrowNameDayLabel = Add<UILabel>("UI/Newspaper/Panel/Pages/0/NameDays/Tomorrow");
		Obj("WeatherManager").GetComponent<WeatherManager>().newspaperWeatherIcon = Add<UISprite>("UI/Newspaper/Panel/Pages/0/Weather");
		news.jobLocations = Labels("UI/Newspaper/Panel/Pages/1/Location", 4);
		news.jobPositions = Labels("UI/Newspaper/Panel/Pages/1/Position", 4);
		news.jobSalaries = Labels("UI/Newspaper/Panel/Pages/1/Salary", 4);
		news.jobDescriptions = Labels("UI/Newspaper/Panel/Pages/1/Description", 4);
		news.filmLabels = Labels("UI/Newspaper/Panel/Pages/2/Film", 6);
		news.spectacleLabels = Labels("UI/Newspaper/Panel/Pages/2/Spectacle", 6);

		// The statistics: tabs (stats, work, friends; each named after its digit), the friend list
		// and the friend's card with its pony.
		StatisticsManager stats = Add<StatisticsManager>("UI/Statistics");
		stats.panel = Window("UI/Statistics/Panel", stats);
		stats.friendsPanel = Window("UI/Statistics/FriendPanel", null);
		string[] tabs = { "0Stats", "1Work", "2Friends" };
		stats.statsTabs = new UIToggle[tabs.Length];
		stats.statsContent = new GameObject[tabs.Length];
		for (int i = 0; i < tabs.Length; i++)
		{
			stats.statsTabs[i] = Toggle("UI/Statistics/Panel/Tabs/" + tabs[i], stats, "OnTabChange", 5);
			stats.statsContent[i] = Obj("UI/Statistics/Panel/Content/" + i);
		}
		stats.playerName = Add<UILabel>("UI/Statistics/Panel/NameLabel");
		stats.labelFriends = Add<UILabel>("UI/Statistics/Panel/Content/2/FriendsLabel");
		stats.friendList = Obj("UI/Statistics/Panel/Content/2/FriendList");
		stats.friendScrollView = Add<UIScrollView>("UI/Statistics/Panel/Content/2/FriendList");
		stats.friendListGrid = Add<UIGrid>("UI/Statistics/Panel/Content/2/FriendList/Grid");
		stats.friendScrollBar = Obj("UI/Statistics/Panel/Content/2/FriendList/ScrollBar");
		stats.friendListItemPrefab = Obj("Prefabs/FriendItem");
		Obj("Prefabs").SetActive(false);
		Add<UIButton>("Prefabs/FriendItem");
		Add<UILabel>("Prefabs/FriendItem/Name");
		stats.friendNameLabel = Add<UILabel>("UI/Statistics/FriendPanel/NameLabel");
		stats.friendshipStatus = Add<UILabel>("UI/Statistics/FriendPanel/StatusLabel");
		stats.friendshipLevel = Add<UISlider>("UI/Statistics/FriendPanel/FriendshipSlider");
		stats.nextFriendButton = Button("UI/Statistics/FriendPanel/NextButton", stats, "NextFriend");
		stats.prevFriendButton = Button("UI/Statistics/FriendPanel/PrevButton", stats, "PrevFriend");
		Button("UI/Statistics/FriendPanel/CloseButton", stats, "ToggleFriendInfo");
		PonyFriendLookManager friendLook = Add<PonyFriendLookManager>("UI/Statistics/FriendPanel/FriendLook");
		Obj("UI/Statistics/FriendPanel/FriendLook/Camera").AddComponent<Camera>();
		friendLook.ponyFriend = Obj("UI/Statistics/FriendPanel/FriendLook/Pony");
		friendLook.ponyFriend.AddComponent<PonyAILookController>();
		PonyTextures(out friendLook.furTextures, out friendLook.blanketTextures, out friendLook.tattooTextures);

		// The achievements' cabinet, whose doors' animation tells when it has opened or closed.
		AchievementsManager achievements = Add<AchievementsManager>("UI/Achievements");
		achievements.panel = Window("UI/Achievements/Panel", achievements);
		achievements.cabinetAnimator = Add<Animator>("UI/Achievements/Panel/Cabinet");
		Add<CabinetController>("UI/Achievements/Panel/Cabinet");
		Add<CabinetDoors>("UI/Achievements/Panel/Cabinet");

		if (name != PWGlobal.Location["FARM"])
		{
			MapManager map = Obj("UI/MapManager").GetComponent<MapManager>();
			map.panel = Window("UI/Map", map);
			map.currentMap = Add<UITexture>("UI/Map/Texture");
			map.mapPoint = Obj("UI/Map/Texture/Pony");
		}

		// The pause menu, on the layer the UI camera still hears while paused.
		PauseManager pause = Obj("UI/PauseManager").GetComponent<PauseManager>();
		pause.pauseMenuPanel = Obj("UI/PauseMenu");
		TweenPosition slide = Tween<TweenPosition>("UI/PauseMenu", pause, "TweenPauseMenuFinished");
		slide.to = new Vector3(0, -600, 0);
		slide.duration = 0.3f;
		pause.musicSlider = Slider("UI/PauseMenu/MusicSlider", pause, "OnMusicVolumeChange");
		pause.soundSlider = Slider("UI/PauseMenu/SoundSlider", pause, "OnSoundVolumeChange");
		pause.musicLabel = Add<UILabel>("UI/PauseMenu/MusicSlider/Label");
		pause.soundLabel = Add<UILabel>("UI/PauseMenu/SoundSlider/Label");
		for (int i = 0; i < GuiColors; i++)
		{
			EventDelegate.Add(Add<UIToggle>("UI/PauseMenu/GuiColors/" + i).onChange, new EventDelegate(pause, "OnGuiColorChange"));
		}
		pause.helpTween = Tween<TweenPosition>("UI/PauseMenu/Help", null, null);
		Button("UI/PauseMenu/Buttons/ResumeButton", hud, "TooglePause");
		Button("UI/PauseMenu/Buttons/HelpButton", pause, "ToggleHelp");
		Button("UI/PauseMenu/Buttons/MainMenuButton", pause, "LoadMainMenu");
		SetLayer(Obj("UI/PauseMenu").transform, LayerMask.NameToLayer("GUI2DPause"));
	}

	static UILabel[] Labels(string path, int count)
	{
		UILabel[] labels = new UILabel[count];
		for (int i = 0; i < count; i++)
		{
			labels[i] = Add<UILabel>(path + i);
		}
		return labels;
	}

	static void SetLayer(Transform t, int layer)
	{
		t.gameObject.layer = layer;
		for (int i = 0; i < t.childCount; i++)
		{
			SetLayer(t.GetChild(i), layer);
		}
	}

	/// <summary>
	/// The cabinet's door clips: their end events (OnFinishedOpeningDoors, OnFinishedClosingDoors)
	/// come a clip's length after the animator's "open" changes.
	/// </summary>
	class CabinetDoors : MonoBehaviour
	{
		const float clip = 0.5f;
		bool open;
		float changed = -1f;

		void Update()
		{
			bool now = GetComponent<Animator>().GetBool("open");
			if (now != open)
			{
				open = now;
				changed = Time.realtimeSinceStartup;
			}
			else if (changed >= 0f && Time.realtimeSinceStartup >= changed + clip)
			{
				changed = -1f;
				gameObject.SendMessage(open ? "OnFinishedOpeningDoors" : "OnFinishedClosingDoors", SendMessageOptions.RequireReceiver);
			}
		}
	}
}
