using UnityEngine;
using Stat = PWGlobal.StatType;

/// <summary>
/// The buildings' insides (services, the job's windows, the university's courses, the cinema's,
/// theater's and library's programmes) and the backpack with its items, the shop and toy play.
/// </summary>
public static partial class Levels
{
	/// <summary>
	/// Each building's services: stat, amount, second stat, amount, price and game minutes; the
	/// hospital's one heals and cures, the pharmacy's cure one illness each (in IllnessType's order).
	/// The cinema, theater and library list six titles each, each slot priced as its title.
	/// </summary>
	static readonly System.Collections.Generic.Dictionary<string, object[][]> Services = new System.Collections.Generic.Dictionary<string, object[][]>
	{
		{ "BeautySalon", new[] { new object[] { Stat.LOOK, 50, Stat.BEAUTY, 20, 80, 90 }, new object[] { Stat.LOOK, 30, Stat.NONE, 0, 40, 60 } } },
		{ "Cafe", new[] { new object[] { Stat.HUNGER, 20, Stat.ENERGY, 10, 15, 30 } } },
		{ "Restaurant", new[] { new object[] { Stat.HUNGER, 60, Stat.NONE, 0, 50, 60 } } },
		{ "School", new[] { new object[] { Stat.KNOWLEDGE, 20, Stat.NONE, 0, 30, 120 } } },
		{ "Museum", new[] { new object[] { Stat.KNOWLEDGE, 30, Stat.NONE, 0, 40, 90 } } },
		{ "Disco", new[] { new object[] { Stat.SOCIABILITY, 30, Stat.CONDITION, 10, 40, 120 } } },
		{ "Hospital", new[] { new object[] { Stat.NONE, 0, Stat.NONE, 0, 200, 240 } } },
		{ "Pharmacy", Repeat(new object[] { Stat.NONE, 0, Stat.NONE, 0, 30, 15 }, 6) },
		{ "Cinema", Repeat(new object[] { Stat.SOCIABILITY, 20, Stat.NONE, 0, 0, 120 }, 6) },
		{ "Theater", Repeat(new object[] { Stat.SOCIABILITY, 20, Stat.KNOWLEDGE, 10, 0, 150 }, 6) },
		{ "Library", Repeat(new object[] { Stat.KNOWLEDGE, 30, Stat.NONE, 0, 0, 120 }, 6) },
		{ "Circus", new[] { new object[] { Stat.SOCIABILITY, 20, Stat.NONE, 0, 60, 120 } } },
		{ "Playground", new[] { new object[] { Stat.CONDITION, 20, Stat.SOCIABILITY, 10, 10, 60 } } },
		{ "SkatePark", new[] { new object[] { Stat.CONDITION, 30, Stat.NONE, 0, 20, 60 } } },
	};

	static readonly System.Collections.Generic.Dictionary<string, int[]> Repertoire = new System.Collections.Generic.Dictionary<string, int[]>
	{
		{ "Cinema", PWGlobal.CinemaTicketPrice }, { "Theater", PWGlobal.TheaterTicketPrice }, { "Library", PWGlobal.LibraryBookPrice },
	};

	/// <summary>The university's courses' requirements by occupation (stat, minimum).</summary>
	static readonly System.Collections.Generic.Dictionary<PWGlobal.OccupationType, object[]> CourseRequirements = new System.Collections.Generic.Dictionary<PWGlobal.OccupationType, object[]>
	{
		{ PWGlobal.OccupationType.TEACHER, new object[] { Stat.KNOWLEDGE, 200 } },
		{ PWGlobal.OccupationType.TAMER, new object[] { Stat.CONDITION, 200 } },
		{ PWGlobal.OccupationType.TRAINER, new object[] { Stat.CONDITION, 300 } },
		{ PWGlobal.OccupationType.FIREMAN, new object[] { Stat.CONDITION, 400 } },
		{ PWGlobal.OccupationType.POLICEMAN, new object[] { Stat.CONDITION, 300, Stat.KNOWLEDGE, 200 } },
		{ PWGlobal.OccupationType.CUSTODIAN, new object[] { Stat.KNOWLEDGE, 400 } },
		{ PWGlobal.OccupationType.DOCTOR, new object[] { Stat.KNOWLEDGE, 600 } },
		{ PWGlobal.OccupationType.ACTOR, new object[] { Stat.BEAUTY, 500, Stat.SOCIABILITY, 400 } },
	};

	/// <summary>
	/// The items by id range: category, price, stat and amount, second stat and amount. Food 0-19
	/// (the farm's crops among them, by PlantType) and the crops 80-84, toys 20-39 (played with),
	/// presents 40-51, rings 52-59, hygiene 60-79 (brushes 65-74).
	/// </summary>
	static readonly object[][] ItemRanges =
	{
		new object[] { 0, 19, PWGlobal.ItemCategory.FOOD, 10, Stat.HUNGER, 10, Stat.NONE, 0 },
		new object[] { 20, 39, PWGlobal.ItemCategory.TOYS, 50, Stat.FUN, 0, Stat.NONE, 0 },
		new object[] { 40, 51, PWGlobal.ItemCategory.GIFTS, 100, Stat.NONE, 0, Stat.NONE, 0 },
		new object[] { 52, 59, PWGlobal.ItemCategory.GIFTS, 1000, Stat.NONE, 0, Stat.NONE, 0 },
		new object[] { 60, 64, PWGlobal.ItemCategory.HYGIENE, 20, Stat.LOOK, 20, Stat.NONE, 0 },
		new object[] { 65, 74, PWGlobal.ItemCategory.HYGIENE, 30, Stat.LOOK, 10, Stat.BEAUTY, 5 },
		new object[] { 75, 79, PWGlobal.ItemCategory.HYGIENE, 40, Stat.LOOK, 30, Stat.NONE, 0 },
		new object[] { 80, 84, PWGlobal.ItemCategory.FOOD, 10, Stat.HUNGER, 10, Stat.NONE, 0 },
	};

	static readonly string[] ItemTabs = { "0Food", "1Toys", "2Gifts", "3Hygiene" };

	static object[][] Repeat(object[] service, int count)
	{
		object[][] all = new object[count][];
		for (int i = 0; i < count; i++)
		{
			all[i] = service;
		}
		return all;
	}

	static partial void LocationBuildings(string name)
	{
		if (name != PWGlobal.Location["CITY"] && name != PWGlobal.Location["PARK"] && name != PWGlobal.Location["EC"])
		{
			return;
		}
		const string panel = "UI/Building/BuildingPanel";
		BuildingManager building = Add<BuildingManager>("UI/BuildingManager");
		// Inside, the HUD and the speed buttons slide away.
		building.gameInterfaceTween = Tween<TweenPosition>("UI/Hud", null, null);
		building.topGUITween = Tween<TweenPosition>("UI/Speed", null, null);
		// Buy (a service or the course's next session) and the activity's window with its progress.
		building.buttonBuy = Button(panel + "/BuyButton", building, "Action");
		building.actionWindow = Obj(panel + "/ActionWindow");
		building.actionDescription = Add<UILabel>(panel + "/ActionWindow/Description");
		building.actionState = Add<UILabel>(panel + "/ActionWindow/State");
		building.actionTimeSlider = Add<UISlider>(panel + "/ActionWindow/Progress");
		Button(panel + "/ActionWindow/StopWorkButton", building, "StopWork");
		Button(panel + "/ActionWindow/StopLearnButton", building, "StopLearn");
		building.actionWindow.SetActive(false);
		// The job: ask for it or work, the shift's hours (slider at the left: 1 hour), the answers.
		building.askForJobButton = Button(panel + "/AskForJobButton", building, "AskForJob");
		Add<UILabel>(panel + "/AskForJobButton/Praca");
		building.hourSlider = Slider(panel + "/HourSlider", building, "OnAmountSliderValueChange");
		building.hourSlider.value = 0f;
		building.hourLabel = Add<UILabel>(panel + "/HourSlider/Label");
		building.compatible = Obj(panel + "/Job/Compatible");
		building.compatibleOccupationName = Add<UILabel>(panel + "/Job/Compatible/Occupation");
		building.compatibleSalary = Add<UILabel>(panel + "/Job/Compatible/Salary");
		building.compatiblePosition2OccupationName = Add<UILabel>(panel + "/Job/Compatible/Position2");
		building.compatiblePosition2Salary = Add<UILabel>(panel + "/Job/Compatible/Salary2");
		building.experience2 = Add<UILabel>(panel + "/Job/Compatible/Experience2");
		building.compatiblePosition3OccupationName = Add<UILabel>(panel + "/Job/Compatible/Position3");
		building.compatiblePosition3Salary = Add<UILabel>(panel + "/Job/Compatible/Salary3");
		building.experience3 = Add<UILabel>(panel + "/Job/Compatible/Experience3");
		Button(panel + "/Job/Compatible/OkButton", building, "OkAskForJob");
		Button(panel + "/Job/Compatible/ExitButton", building, "ExitAskforJob");
		building.inCompatible = Obj(panel + "/Job/InCompatible");
		building.inCompatibleOccupationName = Add<UILabel>(panel + "/Job/InCompatible/Occupation");
		Button(panel + "/Job/InCompatible/ExitButton", building, "ExitAskforJob");
		building.cantWork = Obj(panel + "/Job/CantWork");
		building.cantWorkLabel = Add<UILabel>(panel + "/Job/CantWork/Label");
		Button(panel + "/Job/CantWork/ExitButton", building, "ExitCantWork");
		building.compatible.SetActive(false);
		building.inCompatible.SetActive(false);
		building.cantWork.SetActive(false);
		building.windowPromotion = PopUp(panel + "/Promotion");
		building.infoPromotion = Add<UILabel>(panel + "/Promotion/Info");
		building.occupationPromotion = Add<UILabel>(panel + "/Promotion/Occupation");
		building.moneyPromotion = Add<UILabel>(panel + "/Promotion/Money");
		building.stopCourseButton = Add<UIButton>(panel + "/StopCourseButton");

		// The services: a toggle each, with its data.
		foreach (System.Collections.Generic.KeyValuePair<string, object[][]> services in Services)
		{
			GameObject content = Host.Find(panel + "/" + services.Key);
			if (content == null)
			{
				continue;
			}
			for (int i = 0; i < services.Value.Length; i++)
			{
				object[] s = services.Value[i];
				string path = panel + "/" + services.Key + "/Services/" + i;
				Toggle(path, building, "ItemSelected", 30);
				BuildingButtonData data = Add<BuildingButtonData>(path);
				data.description = "SERVICE_" + services.Key.ToUpper();
				data.nameKey = data.description + "_" + i;
				data.actionType = "add";
				data.statType = (Stat)s[0];
				data.statAmount = (int)s[1];
				data.statType2 = (Stat)s[2];
				data.statAmount2 = (int)s[3];
				data.price = (int)s[4];
				// A title's slot keeps its price: the price tables repeat every six titles, and the
				// programmes move on by six.
				if (Repertoire.ContainsKey(services.Key))
				{
					data.price = Repertoire[services.Key][i];
				}
				data.time = (int)s[5];
				data.isHospital = services.Key == "Hospital";
				data.cure = services.Key == "Pharmacy" ? (PWGlobal.IllnessType)(i + 1) : PWGlobal.IllnessType.NONE;
				data.addNameToDescription = services.Key == "Cinema" || services.Key == "Theater" || services.Key == "Library";
			}
		}
		if (Host.Find(panel + "/Cinema") != null)
		{
			// The programmes: each title and its price on its service's toggle.
			RepertoireManager repertoire = Add<RepertoireManager>("UI/Building/RepertoireManager");
			repertoire.titleCinema = Titles(panel + "/Cinema/Services", "Title");
			repertoire.priceCinema = Titles(panel + "/Cinema/Services", "Price");
			repertoire.titleTheater = Titles(panel + "/Theater/Services", "Title");
			repertoire.priceTheater = Titles(panel + "/Theater/Services", "Price");
			repertoire.titleLibrary = Titles(panel + "/Library/Services", "Title");
			repertoire.priceLibrary = Titles(panel + "/Library/Services", "Price");
		}
		if (Host.Find(panel + "/University") != null)
		{
			University(building, panel + "/University");
		}
	}

	/// <summary>A window that grows from nothing when its tween plays.</summary>
	static TweenScale PopUp(string path)
	{
		TweenScale tween = Tween<TweenScale>(path, null, null);
		tween.from = Vector3.zero;
		tween.duration = 0.3f;
		tween.transform.localScale = Vector3.zero;
		return tween;
	}

	static UILabel[] Titles(string services, string label)
	{
		UILabel[] labels = new UILabel[6];
		for (int i = 0; i < labels.Length; i++)
		{
			labels[i] = Add<UILabel>(services + "/" + i + "/" + label);
		}
		return labels;
	}

	/// <summary>
	/// The university: a course per occupation (its price ten per hour), each signed up for by its
	/// own button; the buy button runs a session of the hours on the slider.
	/// </summary>
	static void University(BuildingManager building, string path)
	{
		UniversityManager university = Add<UniversityManager>(path);
		university.startCourse = building.buttonBuy;
		university.hourSlider = building.hourSlider;
		university.stopCourse = building.stopCourseButton;
		EventDelegate.Add(building.stopCourseButton.onClick, new EventDelegate(university, "StopCourse"));
		university.currentNameCourse = Add<UILabel>(path + "/CurrentCourse");
		university.progressSlider = Add<UISlider>(path + "/Progress");
		university.window = PopUp(path + "/Finished");
		university.info = Add<UILabel>(path + "/Finished/Info");
		university.occupation = Add<UILabel>(path + "/Finished/Occupation");
		university.course = new UniversityCourseController[PWGlobal.Occupation.Length];
		for (int i = 0; i < university.course.Length; i++)
		{
			PWGlobal.OccupationType occ = (PWGlobal.OccupationType)i;
			string course = path + "/Courses/" + occ;
			UniversityCourseController c = university.course[i] = Add<UniversityCourseController>(course);
			c.occ = occ;
			c.iconName = "icon_" + occ.ToString().ToLower();
			c.courseHoursAmount = PWGlobal.HoursCourse[i];
			c.coursePrice = 10 * PWGlobal.HoursCourse[i];
			object[] req = CourseRequirements.ContainsKey(occ) ? CourseRequirements[occ] : new object[0];
			c.requirements = new Requirements[req.Length / 2];
			for (int r = 0; r < c.requirements.Length; r++)
			{
				c.requirements[r] = new Requirements { requirement = (Stat)req[2 * r], value = (int)req[2 * r + 1] };
			}
			Add<UISprite>(course + "/Icon");
			c.courseNameLabel = Add<UILabel>(course + "/Name");
			c.coursePriceLabel = Add<UILabel>(course + "/Price");
			c.courseHoursLabel = Add<UILabel>(course + "/Hours");
			c.courseRequirementsLabel = Add<UILabel>(course + "/Requirements");
			c.courseSignUp = Button(course + "/SignUp", university, "SelectCourse");
		}
	}

	static partial void LocationShop(string name)
	{
		// The items as prefabs, one per id (the object's name is its name's key).
		BackpackManager backpack = Add<BackpackManager>("UI/BackpackManager");
		Obj("Prefabs").SetActive(false);
		backpack.itemPrefabs = new GameObject[85];
		for (int id = 0; id < backpack.itemPrefabs.Length; id++)
		{
			backpack.itemPrefabs[id] = Item("Prefabs/Items/" + id, id, 40);
		}

		// The backpack (B): tabs by category, the items, the chosen item's info, amount and action.
		const string window = "UI/Backpack/Panel";
		backpack.panel = Window(window, backpack);
		backpack.dragDropContainer = Add<UIDragDropContainer>(window + "/Scroll/Content");
		(backpack.scrollView, backpack.categoryTabs, backpack.backpackContent, backpack.itemInfo, backpack.itemName,
			backpack.itemDescription, backpack.sliderParent, backpack.slider, backpack.amountValue) = ItemPanel(window, backpack, 41);
		backpack.exitButton = Button(window + "/ExitButton", Obj("UI/InterfaceManager").GetComponent<InterfaceManager>(), "ToggleBackpack").gameObject;
		backpack.exitPresentButton = Button(window + "/ExitPresentButton", backpack, "ExitGivePresent").gameObject;
		backpack.exitPresentButton.SetActive(false);
		backpack.sliderParent.SetActive(false);
		backpack.useButton = Button(window + "/ItemInfo/UseButton", backpack, "OnActionButtonPressed");
		backpack.useButtonLabel = Add<UILabel>(window + "/ItemInfo/UseButton/Label");
		backpack.itemInfo.SetActive(false);
		// In the shop it stands beside the shop's window.
		backpack.positionInShop = new Vector3(300, 0, 0);

		// Playing with a toy: the ball or the fireworks before the pony, the pony's bubble.
		PlayToyManager toys = Add<PlayToyManager>("PlayToyManager");
		toys.ponyDialogBubble = Add<DialogBubbleController>("DialogBubbles/Pony");
		Add<Animation>("Prefabs/Ball");
		toys.balls = new[] { Add<BallController>("Prefabs/Ball").gameObject };
		toys.balls[0].GetComponent<BallController>().duration = 3f;
		FireworksController fireworks = Add<FireworksController>("Prefabs/Fireworks");
		Add<MeshRenderer>("Prefabs/Fireworks");
		fireworks.distance = 5f;
		fireworks.lifeTime = 2f;
		fireworks.fireworks = Obj("Prefabs/Fireworks/Burst").transform;
		fireworks.fireworks.gameObject.SetActive(false);
		fireworks.sparks = Obj("Prefabs/Fireworks/Sparks").transform;
		toys.fireworks = new[] { fireworks.gameObject };

		if (Host.Find("UI/Building/BuildingPanel/Shop") == null)
		{
			return;
		}
		// The shop, inside its building: the same items by tab, the chosen one's price, amount and
		// total, and the prices the backpack beside it sells for.
		const string shopPath = "UI/Building/BuildingPanel/Shop";
		ShopManager shop = Add<ShopManager>(shopPath);
		shop.panel = Add<UIPanel>(shopPath);
		(shop.scrollView, shop.categoryTabs, shop.shopContent, shop.itemInfo, shop.itemName,
			shop.itemDescription, shop.sliderParent, shop.slider, shop.amountValue) = ItemPanel(shopPath, shop, 42);
		for (int id = 0; id < backpack.itemPrefabs.Length; id++)
		{
			BackpackItemData data = backpack.itemPrefabs[id].GetComponent<BackpackItemData>();
			GameObject item = Item(shopPath + "/Scroll/Content/" + (int)data.category + "/" + id, id, 43);
			EventDelegate.Add(item.GetComponent<UIToggle>().onChange, new EventDelegate(shop, "ItemSelected"));
		}
		shop.buyPriceLabel = Add<UILabel>(shopPath + "/ItemInfo/Price");
		shop.buyTotalLabel = Add<UILabel>(shopPath + "/ItemInfo/Total");
		shop.buyButton = Button(shopPath + "/ItemInfo/BuyButton", shop, "BuyItem");
		shop.itemInfo.SetActive(false);
		shop.sellPriceLabel = Add<UILabel>(shopPath + "/Sell/Price");
		shop.sellTotalLabel = Add<UILabel>(shopPath + "/Sell/Total");
		shop.sellPriceLabel.gameObject.SetActive(false);
		shop.sellTotalLabel.gameObject.SetActive(false);
	}

	/// <summary>
	/// What the backpack's and the shop's windows at path share: the scroll view, a tab (with its
	/// collider) and a grid of items a category, and the chosen item's info: name, description and
	/// the amount's slider, at 0, and label.
	/// </summary>
	static (UIScrollView, UIToggle[], GameObject[], GameObject, UILabel, UILabel, GameObject, UISlider, UILabel) ItemPanel(string path, MonoBehaviour manager, int group)
	{
		UIToggle[] tabs = new UIToggle[ItemTabs.Length];
		GameObject[] content = new GameObject[ItemTabs.Length];
		for (int i = 0; i < ItemTabs.Length; i++)
		{
			tabs[i] = Toggle(path + "/Tabs/" + ItemTabs[i], manager, "OnTabChange", group);
			tabs[i].gameObject.AddComponent<BoxCollider>();
			content[i] = Add<UIGrid>(path + "/Scroll/Content/" + i).gameObject;
		}
		UISlider slider = Slider(path + "/ItemInfo/Amount/Slider", manager, "OnAmountSliderValueChange");
		slider.value = 0f;
		return (Add<UIScrollView>(path + "/Scroll"), tabs, content, Obj(path + "/ItemInfo"), Add<UILabel>(path + "/ItemInfo/Name"),
			Add<UILabel>(path + "/ItemInfo/Description"), Obj(path + "/ItemInfo/Amount"), slider, Add<UILabel>(path + "/ItemInfo/Amount/Value"));
	}

	/// <summary>
	/// An item at path (renamed to its name's key, "ITEM_" and its id, or its PlantType's name
	/// for a crop): a toggle of its group with the item's data and its amount's label.
	/// </summary>
	static GameObject Item(string path, int id, int group)
	{
		object[] range = System.Array.Find(ItemRanges, r => (int)r[0] <= id && id <= (int)r[1]);
		string key = "ITEM_" + (System.Enum.IsDefined(typeof(PWGlobal.PlantType), id) && id != 0 ? ((PWGlobal.PlantType)id).ToString() : id.ToString());
		GameObject item = Obj(path);
		item.name = key;
		Toggle(Path(item.transform), null, null, group);
		BackpackItemData data = item.AddComponent<BackpackItemData>();
		data.id = id;
		data.category = (PWGlobal.ItemCategory)range[2];
		data.description = key + "_DESCRIPTION";
		data.price = (int)range[3];
		data.statType = (Stat)range[4];
		data.statAmount = (int)range[5];
		data.statType2 = (Stat)range[6];
		data.statAmount2 = (int)range[7];
		Add<UILabel>(Path(item.transform) + "/Amount");
		return item;
	}
}
