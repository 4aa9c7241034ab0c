using UnityEngine;

/// <summary>
/// The farm's own part: build mode (its panels, the category and item buttons, the destroy tool),
/// the things that can be placed (by category and index, as BuildManager looks them up), the
/// sleep, shower and harvest panels, and the list of the farm's ponies.
/// </summary>
public static partial class Levels
{
	/// <summary>Build mode's categories, named "index_Name" as the code parses and titles them.</summary>
	static readonly string[] FarmCategories = { "0_Decorations", "1_Plants", "2_Fences", "3_Equipment", "4_Stables", "5_Sidewalks" };

	static partial void LocationFarm(string name)
	{
		if (name != PWGlobal.Location["FARM"])
		{
			return;
		}
		BuildManager build = Add<BuildManager>("BuildManager");
		GUIBuildManager gui = Add<GUIBuildManager>("UI/GUIBuildManager");
		InterfaceManager hud = Add<InterfaceManager>("UI/InterfaceManager");
		// The build cursors, in PWGlobal.CursorType's order.
		CursorManager cursor = Add<CursorManager>("CursorManager");
		cursor.cursor = Textures(System.Enum.GetValues(typeof(PWGlobal.CursorType)).Length);
		cursor.hotSpot = new Vector2[cursor.cursor.Length];

		// The grid the placed things are children of (and only they).
		build.grid = Obj("Grid");
		build.grid.AddComponent<GFRectGrid>();
		Obj("Prefabs").SetActive(false);
		build.pointsPrefab = Obj("Prefabs/FloatingPoints");
		build.pointsPrefab.AddComponent<UILabel>();
		build.pointsPrefab.AddComponent<FloatingPoints>();
		build.pointsParent = Obj("UI/FloatingPoints");

		// The things by category, each with its price. Equipment 0-4 are the vegetable beds in
		// PlantType's order (the tutorial's tomatoes are 3); 5-8 the composter, well, shower and
		// windmill the code counts by index.
		build.decorations = new[] { FarmItem("Statue", 20) };
		build.plants = new[] { Crop("AppleTree", 100, PWGlobal.PlantType.APPLE), Crop("PearTree", 100, PWGlobal.PlantType.PEAR),
			Crop("PeachTree", 100, PWGlobal.PlantType.PEACH), Crop("Kaiser", 50, PWGlobal.PlantType.KAISER) };
		build.fences = new[] { FarmItem("Fence", 10) };
		build.equipment = new[] { Crop("Pumpkins", 50, PWGlobal.PlantType.PUMPKIN), Crop("Carrots", 50, PWGlobal.PlantType.CARROT),
			Crop("Cabbages", 50, PWGlobal.PlantType.CABBAGE), Crop("Tomatoes", 50, PWGlobal.PlantType.TOMATO), Crop("Peas", 50, PWGlobal.PlantType.PEA),
			FarmItem("Composter", 200), FarmItem("Well", 300), Building("Shower", 400, PWGlobal.ActionType.SHOWER, 1), FarmItem("Windmill", 500) };
		build.stables = new[] { Building("Stable", 1000, PWGlobal.ActionType.SLEEP, 2) };
		build.sidewalks = new[] { FarmItem("Sidewalk", 5) };

		// Build mode's panels: the HUD and the speed buttons slide out, the categories in.
		gui.gameInterfacePanel = Tween<TweenPosition>("UI/Hud", null, null).gameObject;
		gui.topGUIPanel = Tween<TweenPosition>("UI/Speed", null, null).gameObject;
		gui.buildCategoryPanel = Tween<TweenPosition>("UI/Build/Categories", null, null).gameObject;
		gui.buildItemPanel = Tween<TweenPosition>("UI/Build/Items", null, null).gameObject;
		// C or these buttons go in and out of build mode.
		UIButton enter = Button("UI/Hud/BuildButton", build, "EnterBuildMode");
		EventDelegate.Add(enter.onClick, new EventDelegate(gui, "EnterBuildMode"));
		UIButton exit = Button("UI/Build/ExitButton", build, "ExitBuildMode");
		EventDelegate.Add(exit.onClick, new EventDelegate(gui, "ExitBuildMode"));
		GameObject[][] items = { build.decorations, build.plants, build.fences, build.equipment, build.stables, build.sidewalks };
		for (int c = 0; c < FarmCategories.Length; c++)
		{
			CategoryButton(FarmCategories[c], gui, "ChangeCategory");
			// A category's items, shown while it is chosen; each builds its thing for its price.
			Obj("UI/Build/Items/" + FarmCategories[c]).SetActive(false);
			for (int i = 0; i < items[c].Length; i++)
			{
				string category = FarmCategories[c];
				string item = i + "_" + items[c][i].name;
				int price = items[c][i].GetComponent<BuildedItemData>().price;
				EventDelegate.Add(Add<UIButton>("UI/Build/Items/" + category + "/" + item).onClick, new EventDelegate(() => BuildManager.instance.Build(category, item, price)));
			}
		}
		CategoryButton("Destroy", gui, "DestroyMode");

		// The panels of the stable, the shower and a ripe crop.
		ActionsManager actions = Add<ActionsManager>("ActionsManager");
		actions.cameraFollow = Add<CameraFollow>("CameraRig");
		actions.cameraController = Add<CameraController>("CameraRig/Main Camera");
		actions.sleepStart = ActionPanel("UI/Actions/SleepStart", actions, "StartSleeping", "HideSleepInterface");
		actions.wakeUp = ActionPanel("UI/Actions/WakeUp", actions, "WakeUp", null);
		actions.showerStart = ActionPanel("UI/Actions/ShowerStart", actions, "StartShower", "HideShowerInterface");
		actions.shower = ActionPanel("UI/Actions/Shower", actions, "EndShower", null);
		actions.pickupPlant = ActionPanel("UI/Actions/PickupPlant", actions, "PickUpPlant", "HidePickUpPlantInterface");

		// The pony list: its HUD button (shown with more than one pony), the sliding panel and
		// an item per pony, a toggle named by the pony's index.
		PonyListManager list = Add<PonyListManager>("UI/PonyListManager");
		list.ponyListButton = Button("UI/Hud/PonyListButton", hud, "TooglePonyList").gameObject;
		list.ponyListButton.SetActive(false);
		list.ponyListTween = Tween<TweenPosition>("UI/PonyList", list, "OnTweenFinished");
		list.ponyListContent = Obj("UI/PonyList/Content");
		list.ponyListContent.SetActive(false);
		list.ponyListGrid = Add<UIGrid>("UI/PonyList/Content/Grid");
		list.ponyListItemPrefab = Obj("Prefabs/PonyListItem");
		list.ponyListItemPrefab.AddComponent<UIToggle>().group = 5;
		Add<UILabel>("Prefabs/PonyListItem/Name");
		list.cameraFollow = actions.cameraFollow;
		list.cameraController = actions.cameraController;
	}

	/// <summary>A build category button, with the sprite and offset it switches.</summary>
	static void CategoryButton(string name, GUIBuildManager gui, string method)
	{
		Button("UI/Build/Categories/" + name, gui, method);
		Add<UIButtonOffset>("UI/Build/Categories/" + name);
		Add<UISprite>("UI/Build/Categories/" + name + "/Background").spriteName = "menu_button1";
		Add<BuildCategoryButtonController>("UI/Build/Categories/" + name);
	}

	/// <summary>An action panel, hidden: its button and, where there is one, its cancel button.</summary>
	static GameObject ActionPanel(string path, ActionsManager actions, string method, string cancel)
	{
		GameObject panel = Obj(path);
		Button(path + "/OkButton", actions, method);
		if (cancel != null)
		{
			Button(path + "/CancelButton", actions, cancel);
		}
		panel.SetActive(false);
		return panel;
	}

	/// <summary>
	/// A thing that can be placed: its data and price, the controller that the preview moves with
	/// (off until Build turns it on) and the model it turns, a collider for the pointer and the
	/// destroy tool, on the layer the pony's clicks reach.
	/// </summary>
	static GameObject FarmItem(string name, int price)
	{
		GameObject item = Obj("Prefabs/Farm/" + name);
		item.tag = "Object";
		item.layer = 30;
		item.AddComponent<BoxCollider>();
		item.AddComponent<BuildedItemData>().price = price;
		BuildedItemController controller = item.AddComponent<BuildedItemController>();
		controller.enabled = false;
		controller.objectToRotate = Obj("Prefabs/Farm/" + name + "/Model").transform;
		controller.particle = Obj("Prefabs/Farm/" + name + "/Particle");
		controller.particle.SetActive(false);
		return item;
	}

	/// <summary>A thing the pony walks to and uses.</summary>
	static GameObject ActionItem(string name, int price, PWGlobal.ActionType action)
	{
		GameObject item = FarmItem(name, price);
		item.tag = "ActionObject";
		ActionObjectController aoc = item.AddComponent<ActionObjectController>();
		aoc.actionType = action;
		aoc.actionDist = 2f;
		return item;
	}

	/// <summary>A stable or shower: how many ponies fit in; a shower has its water.</summary>
	static GameObject Building(string name, int price, PWGlobal.ActionType action, int capacity)
	{
		GameObject item = ActionItem(name, price, action);
		item.GetComponent<BuildedItemData>().farmCapacity = capacity;
		if (action == PWGlobal.ActionType.SHOWER)
		{
			Obj("Prefabs/Farm/" + name + "/Water").SetActive(false);
		}
		return item;
	}

	/// <summary>A crop: the ripe plant is hidden until it is ripe.</summary>
	static GameObject Crop(string name, int price, PWGlobal.PlantType type)
	{
		GameObject item = ActionItem(name, price, PWGlobal.ActionType.PLANT);
		PlantGrowController plant = item.AddComponent<PlantGrowController>();
		plant.plantType = type;
		plant.plant = Obj("Prefabs/Farm/" + name + "/Ripe");
		plant.plant.SetActive(false);
		return item;
	}
}
