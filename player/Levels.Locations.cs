using UnityEngine;

/// <summary>The farm and the five other locations.</summary>
public static partial class Levels
{
	static void BuildLocation(string name)
	{
		// The camera rig follows the active pony (BuildManager reaches CameraFollow through the
		// camera's root); the camera on it aims at the pony, or is the build mode's on the farm.
		Add<CameraFollow>("CameraRig");
		GameObject camera = MainCamera("CameraRig/Main Camera");
		camera.transform.localPosition = new Vector3(0, 8, -8);
		camera.AddComponent<AudioListener>();
		camera.AddComponent<Blur>();
		camera.AddComponent<CameraController>();
		if (name == PWGlobal.Location["FARM"])
		{
			camera.AddComponent<RTSCamera>();
		}
		GameObject guiCamera = Obj("UI/Camera");
		guiCamera.tag = "GUICamera";
		guiCamera.AddComponent<Camera>();
		guiCamera.AddComponent<UICamera>();

		Add<SceneFadeInOut>("SceneFadeInOut");
		Add<DataManager>("DataManager");
		Add<MusicManager>("MusicManager");
		Add<GameSoundsManager>("GameSoundsManager");
		LoadingManager loading = Add<LoadingManager>("UI/LoadingManager");
		loading.loadingPanel = Obj("UI/LoadingPanel");
		loading.amount = new Vector2(0.5f, 1.0f);
		LocationManager location = Add<LocationManager>("LocationManager");
		TimeManager time = Add<TimeManager>("TimeManager");
		time.unistorm = Add<UniStormWeatherSystem_C>("UniStormWeatherSystem");
		// Its rain and snow at rest, as nothing makes them fall: WeatherManager shows the clear sky
		// only while neither emits.
		Add<ParticleEmitter>("UniStormWeatherSystem/rain").minEmission = 0f;
		Add<ParticleEmitter>("UniStormWeatherSystem/snow").minEmission = 0f;
		// The speed toggles: pause, 1x, 2x, 3x.
		time.speedButtons = new UIToggle[4];
		foreach (System.Collections.Generic.KeyValuePair<string, int> speed in time.gameStates)
		{
			if (speed.Value < time.speedButtons.Length)
			{
				time.speedButtons[speed.Value] = Toggle("UI/Speed/" + speed.Key, time, "ChangeGameSpeed", 3);
			}
		}
		Add<WeatherManager>("WeatherManager").unistorm = time.unistorm;
		CharactersManager characters = Add<CharactersManager>("CharactersManager");
		InterfaceManager hud = Add<InterfaceManager>("UI/InterfaceManager");
		hud.labelName = Add<UILabel>("UI/Hud/NameLabel");
		hud.labelMoney = Add<UILabel>("UI/Hud/MoneyLabel");
		hud.sliderHunger = Add<UISlider>("UI/Hud/HungerSlider");
		hud.sliderEnergy = Add<UISlider>("UI/Hud/EnergySlider");
		hud.sliderLook = Add<UISlider>("UI/Hud/LookSlider");
		// The GUI colours the settings offer (pink, blue, green, violet), and their dark forms for a
		// coloured button under the pointer.
		hud.guiColors = new[] { new Color(1f, 0.6f, 0.8f), new Color(0.5f, 0.7f, 1f), new Color(0.6f, 0.9f, 0.5f), new Color(0.8f, 0.6f, 1f) };
		hud.guiColorsDark = new[] { new Color(0.8f, 0.4f, 0.6f), new Color(0.3f, 0.5f, 0.8f), new Color(0.4f, 0.7f, 0.3f), new Color(0.6f, 0.4f, 0.8f) };
		Add<HotKeyManager>("HotKeyManager");
		PauseManager pause = Add<PauseManager>("UI/PauseManager");
		for (int i = 0; i < GuiColors; i++)
		{
			Toggle("UI/PauseMenu/GuiColors/" + i, null, null, 4);
		}
		pause.guiColorRoot = Obj("UI/PauseMenu/GuiColors");
		pause.shortcuts = new UILabel[9];
		for (int i = 0; i < pause.shortcuts.Length; i++)
		{
			pause.shortcuts[i] = Add<UILabel>("UI/PauseMenu/Help/Shortcut" + i);
		}
		Add<ScenarioManager>("UI/ScenarioManager");
		Add<TutorialManager>("UI/TutorialManager");
		// The arrow and the picking hand.
		CursorManager cursor = Add<CursorManager>("CursorManager");
		cursor.cursor = Textures(2);
		cursor.hotSpot = new Vector2[2];
		Add<GUIManager>("GUIManager");
		Add<BackpackManager>("UI/BackpackManager");
		Add<ActionsManager>("ActionsManager");
		Add<HealthManager>("HealthManager");
		// The HUD portrait: a ready-made pony and its camera, shown while loading.
		PonyLookManager portrait = Add<PonyLookManager>("UI/PonyLookManager");
		Obj("UI/PonyLookManager/Camera").AddComponent<Camera>();
		portrait.pony = Obj("UI/PonyLookManager/Pony");
		portrait.pony.AddComponent<PonyAILookController>();
		PonyTextures(out portrait.furTextures, out portrait.blanketTextures, out portrait.tattooTextures);
		// The ground the pony walks on (a click walks to the point hit) and the click's decal.
		GameObject ground = Obj("Ground");
		ground.layer = 17;
		ground.AddComponent<BoxCollider>();
		Obj("ClickDecal").tag = "ClickDecal";
		Obj("ClickDecal").AddComponent<ParticleEmitter>();

		// The exits on foot, each with the spawn point of those who come in through it, in the
		// order LocationTeleportsManager reads them.
		LocationTeleportsManager teleports = Add<LocationTeleportsManager>("LocationTeleportsManager");
		string[] exits = Exits[name];
		teleports.teleportControllers = new LocationTeleportController[exits.Length];
		for (int i = 0; i < exits.Length; i++)
		{
			LocationTeleportController exit = teleports.teleportControllers[i] = Add<LocationTeleportController>("Teleports/Exit" + i);
			exit.levelToLoad = PWGlobal.Location[exits[i]];
			exit.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			exit.transform.position = new Vector3(20 * i, 0, -20);
			exit.spawnPoint = Obj("Teleports/Exit" + i + "/SpawnPoint").transform;
			exit.spawnPoint.position = new Vector3(20 * i, 0, -17);
		}
		if (name == PWGlobal.Location["FARM"])
		{
			Add<BuildManager>("BuildManager");
			Add<GUIBuildManager>("UI/GUIBuildManager");
			// One terrain per farm type (forest, lake, river); the saved one is left active.
			location.farmTerrains = new[] { Obj("Terrains/Forest"), Obj("Terrains/Lake"), Obj("Terrains/River") };
			// A couple, their child and room to spare.
			characters.farmStartPoints = new Transform[4];
			for (int i = 0; i < characters.farmStartPoints.Length; i++)
			{
				characters.farmStartPoints[i] = Obj("StartPoints/" + i).transform;
				characters.farmStartPoints[i].position = new Vector3(2 * i, 0, 0);
			}
		}
		else
		{
			// The area's AI ponies, as many as a new game makes for each area.
			AIManager ai = Add<AIManager>("AIManager");
			PonyTextures(out ai.furTextures, out ai.blanketTextures, out ai.tattooTextures);
			ai.aiPonies = new GameObject[10];
			for (int i = 0; i < ai.aiPonies.Length; i++)
			{
				GameObject pony = ai.aiPonies[i] = Obj("AIPonies/PonyAI" + i);
				pony.layer = LayerMask.NameToLayer("AI");
				pony.transform.position = new Vector3(3 * i, 0, 10);
				pony.AddComponent<PonyAILookController>();
				pony.AddComponent<NavMeshAgent>();
				pony.AddComponent<NavMeshObstacle>().enabled = false;
				pony.AddComponent<PonyAIMovementController>();
				pony.AddComponent<CapsuleCollider>();
				PonyAIInfo info = pony.AddComponent<PonyAIInfo>();
				info.text = Add<TextMesh>("AIPonies/PonyAI" + i + "/Name");
				info.nameLookAt = Add<LookAtTarget>("AIPonies/PonyAI" + i + "/Name");
			}
			// The maps and their contents in the map's order: city, park, EC, ponds, forest.
			MapManager map = Add<MapManager>("UI/MapManager");
			map.maps = new Texture2D[5];
			map.mapsContent = new GameObject[5];
			for (int i = 0; i < map.maps.Length; i++)
			{
				map.maps[i] = new Texture2D(2, 2);
				map.mapsContent[i] = Obj("UI/Map/Content" + i);
				map.mapsContent[i].SetActive(false);
			}
			Add<CongratulationsManager>("UI/CongratulationsManager");
		}
		if (name == PWGlobal.Location["EC"])
		{
			// The minigames' doors, in the order MinigameTeleportsManager reads them, each with
			// the spawn point of those who come back out of its game.
			MinigameTeleportsManager doors = Add<MinigameTeleportsManager>("MinigameTeleportsManager");
			string[] games = { "MEMORY", "PUZZLE", "MAZE", "RUNNER", "JEWELS" };
			doors.teleportControllers = new ECTeleportController[games.Length];
			for (int i = 0; i < games.Length; i++)
			{
				ECTeleportController door = doors.teleportControllers[i] = Add<ECTeleportController>("MinigameDoors/" + games[i]);
				door.minigameName = games[i];
				door.levelNameToLoad = PWGlobal.Minigame[games[i]];
				door.gameObject.AddComponent<BoxCollider>().isTrigger = true;
				door.transform.position = new Vector3(8 * i - 16, 0, 20);
				door.spawnPoint = Obj("MinigameDoors/" + games[i] + "/SpawnPoint").transform;
				door.spawnPoint.position = new Vector3(8 * i - 16, 0, 17);
			}
		}

		// Each job's part of a location, in its own file.
		LocationTime(name);
		LocationTravel(name);
		LocationBuildings(name);
		LocationShop(name);
		LocationDialogs(name);
		LocationFarm(name);
		LocationHud(name);
		LocationTutorial(name);
		LocationMakeover(name);

		OwnWidgets();
		GuiLayer(Obj("UI").transform);
	}

	/// <summary>The interface is on the GUI2D layer, but where a job put it on another.</summary>
	static void GuiLayer(Transform t)
	{
		if (t.gameObject.layer == 0)
		{
			t.gameObject.layer = LayerMask.NameToLayer("GUI2D");
		}
		for (int i = 0; i < t.childCount; i++)
		{
			GuiLayer(t.GetChild(i));
		}
	}

	/// <summary>
	/// Where each location's exits lead, in its teleports' order: the spawn points
	/// LocationTeleportsManager picks for an arrival from each place tell which way it came.
	/// </summary>
	static readonly System.Collections.Generic.Dictionary<string, string[]> Exits = new System.Collections.Generic.Dictionary<string, string[]>
	{
		{ PWGlobal.Location["FARM"], new[] { "CITY" } },
		{ PWGlobal.Location["CITY"], new[] { "FARM", "PARK", "EC" } },
		{ PWGlobal.Location["PARK"], new[] { "CITY", "EC", "PONDS" } },
		{ PWGlobal.Location["EC"], new[] { "CITY", "PARK", "FOREST" } },
		{ PWGlobal.Location["PONDS"], new[] { "PARK", "FOREST" } },
		{ PWGlobal.Location["FOREST"], new[] { "PONDS", "EC" } },
	};

	/// <summary>
	/// Gives each widget field of the level's scripts still unset its own widget, a child named
	/// after the field as a scene has it, so that no two fields end up on one shared label or
	/// slider (a job wires what it reads or clicks after this).
	/// </summary>
	static void OwnWidgets()
	{
		foreach (MonoBehaviour script in Resources.FindObjectsOfTypeAll<MonoBehaviour>())
		{
			if (script.GetType().Assembly != typeof(LocationManager).Assembly)
			{
				continue;
			}
			foreach (System.Reflection.FieldInfo field in script.GetType().GetFields())
			{
				System.Type type = field.FieldType == typeof(UITweener) ? typeof(TweenPosition) : field.FieldType == typeof(UIWidget) ? typeof(UISprite) : field.FieldType;
				if (field.IsStatic || type.Assembly != typeof(UILabel).Assembly || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract
					|| field.IsDefined(typeof(HideInInspector), true) || field.GetValue(script) != null)
				{
					continue;
				}
				GameObject widget = Obj(Path(script.transform) + "/" + field.Name);
				if (System.Array.Exists(widget.GetComponents<Component>(), k => type.IsInstanceOfType(k)))
				{
					continue;
				}
				Component c = widget.AddComponent(type);
				if (c is UITweener)
				{
					((UITweener)c).enabled = false;
				}
			}
		}
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}

	/// <summary>The look textures: fur by sex, the blankets and the tattoos.</summary>
	static void PonyTextures(out Texture2D[] fur, out Texture2D[] blanket, out Texture2D[] tattoo)
	{
		fur = Textures(2);
		blanket = Textures(CharacterGenerator.sortedElements["pony"]["blanket"].Count);
		tattoo = Textures(CharacterGenerator.sortedElements["pony"]["tattoo"].Count);
	}

	static Texture2D[] Textures(int count)
	{
		Texture2D[] textures = new Texture2D[count];
		for (int i = 0; i < count; i++)
		{
			textures[i] = new Texture2D(2, 2);
		}
		return textures;
	}

	static partial void LocationTime(string name);
	static partial void LocationTravel(string name);
	static partial void LocationBuildings(string name);
	static partial void LocationShop(string name);
	static partial void LocationDialogs(string name);
	static partial void LocationFarm(string name);
	static partial void LocationHud(string name);
	static partial void LocationTutorial(string name);
	static partial void LocationMakeover(string name);
}
