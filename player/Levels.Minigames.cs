using UnityEngine;

/// <summary>The minigame levels: the shared frame and each game's own scripts.</summary>
public static partial class Levels
{
	/// <summary>The layer MinigameManager leaves live when a round ends (its end-screen buttons).</summary>
	public const int EndScreenLayer = 13;

	/// <summary>The layer the jewels' drag raycast hits.</summary>
	public const int JewelsLayer = 8;

	static void BuildMinigame(string name)
	{
		GameObject camera = MainCamera();
		camera.AddComponent<AudioListener>();
		GameObject guiCamera = Obj("UI/Camera");
		guiCamera.tag = "GUICamera";
		guiCamera.AddComponent<Camera>();
		guiCamera.AddComponent<UICamera>();
		// Templates the games copy; kept inactive, as prefabs are not in a scene.
		Obj("Prefabs").SetActive(false);

		Add<SceneFadeInOut>("SceneFadeInOut");
		Add<DataManager>("DataManager");
		Add<GameSoundsManager>("GameSoundsManager");
		Add<SoundManager>("SoundManager");
		MinigameManager manager = Add<MinigameManager>("MinigameManager");
		MinigameTimeManager time = Add<MinigameTimeManager>("MinigameTimeManager");

		// The HUD: points, time and the pause button; it slides away when the round ends.
		manager.labelPoints = Add<UILabel>("UI/Hud/PointsLabel");
		time.labelTime = Add<UILabel>("UI/Hud/TimeLabel");
		manager.anotherBanner = Tween<TweenPosition>("UI/Hud", null, null);
		Button("UI/Hud/PauseButton", time, "TogglePause");
		Add<UISprite>("UI/Hud/PauseButton");
		PauseSpriteController pauseSprite = Add<PauseSpriteController>("UI/Hud/PauseButton");
		pauseSprite.pauseSprite = "pause";
		pauseSprite.playSprite = "play";
		manager.contentTween = Tween<TweenAlpha>("UI/Game", null, null);
		time.pauseTween = Tween<TweenPosition>("UI/PausePanel", time, "OnTransitionFinished");

		// The start button; the round waits paused for it.
		UIButton start = Button("UI/StartPanel/StartButton", time, "StartGame");

		// Esc: the exit question.
		manager.exitConfirmTween = Tween<TweenPosition>("UI/ExitQuestion", manager, "OnTransitionFinished");
		Button("UI/ExitQuestion/YesButton", manager, "Exit");
		Button("UI/ExitQuestion/NoButton", manager, "OnExitPressed");

		// The summary at the end of a round, with its Exit and Again buttons.
		manager.endTween = Tween<TweenScale>("UI/EndPanel", manager, "ShowBannerSummary");
		manager.bannerSummary = Tween<TweenPosition>("UI/EndPanel/Banner", null, null);
		manager.bannerSummary.enabled = true;
		manager.bannerSummary.gameObject.SetActive(false);
		manager.titleLabelSummary = Add<UILabel>("UI/EndPanel/Banner/TitleLabel");
		manager.pointsLabelSummary = Add<UILabel>("UI/EndPanel/PointsLabel");
		manager.backgroundStarSummary = Add<UITexture>("UI/EndPanel/Star");
		manager.bowlSummary = Add<UISprite>("UI/EndPanel/Bowl");
		manager.flagSummary = Add<UISprite>("UI/EndPanel/Flag");
		manager.dollarSummary = Add<UISprite>("UI/EndPanel/Dollar");
		manager.bgWon = new Texture2D(2, 2);
		manager.bgLose = new Texture2D(2, 2);
		Button("UI/EndPanel/ExitButton", manager, "Exit").gameObject.layer = EndScreenLayer;
		Button("UI/EndPanel/AgainButton", manager, "Again").gameObject.layer = EndScreenLayer;

		switch (name)
		{
		case "Memory":
			time.timeAmount = 90;
			BuildMemory(start);
			break;
		case "Puzzle":
			time.timeAmount = 60;
			BuildPuzzle();
			break;
		case "Maze":
			time.timeAmount = 60;
			BuildMaze();
			break;
		case "JewelsFinal":
			time.timeAmount = 120;
			BuildJewels();
			break;
		default:
			// The runner has no game of its own: the frame's countdown ends its round.
			time.timeAmount = 60;
			break;
		}
	}

	/// <summary>
	/// A grid of cards dealt face up; the start button also starts ShowCards, which turns them
	/// down. A card's click flips it (its rotation tween) and goes to ShowCards.
	/// </summary>
	static void BuildMemory(UIButton start)
	{
		// ShowCards first: ChangeNameCards reads its instance in Awake.
		ShowCards show = Add<ShowCards>("UI/Game/ShowCards");
		show.pointsPair = 10;
		EventDelegate.Add(start.onClick, new EventDelegate(show, "StartPlay"));
		Add<UISprite>("UI/Game/Background");

		GameObject card = Obj("Prefabs/Card");
		Add<UISprite>("Prefabs/Card").spriteName = "memoBack";
		Add<BoxCollider>("Prefabs/Card");
		UIButton button = Add<UIButton>("Prefabs/Card");
		// Face up; the tween turns it from face down (0) to face up (180).
		card.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		TweenRotation flip = Tween<TweenRotation>("Prefabs/Card", null, null);
		flip.to = new Vector3(0f, 180f, 0f);
		flip.duration = 0.5f;
		EventDelegate.Add(button.onClick, new EventDelegate(flip, "PlayForward"));
		CardController controller = Add<CardController>("Prefabs/Card");
		Add<UISprite>("Prefabs/Card/Reverse");
		// The pair's points float up and fade, then go.
		Add<UILabel>("Prefabs/Card/Label").enabled = false;
		Tween<TweenPosition>("Prefabs/Card/Label", null, null).to = new Vector3(0f, 60f, 0f);
		Tween<TweenAlpha>("Prefabs/Card/Label", controller, "destroyLabel").to = 0f;

		show.container = CardGrid(card, 4, 3);
		Add<ChangeNameCards>("UI/Game/Grid").countCards = 12;
	}

	/// <summary>An image cut into tiles dealt shuffled; two clicks swap two tiles.</summary>
	static void BuildPuzzle()
	{
		ReplaceCards replace = Add<ReplaceCards>("UI/Game/ReplaceCards");
		replace.pointsForTime = 2;
		replace.multiwitamina = 2;
		Add<UISprite>("UI/Game/Background");

		GameObject tile = Obj("Prefabs/Tile");
		PuzzleItemController item = Add<PuzzleItemController>("Prefabs/Tile");
		item.card = Add<UISprite>("Prefabs/Tile");
		item.selection = Add<UISprite>("Prefabs/Tile/Selection");
		Add<BoxCollider>("Prefabs/Tile");
		Add<UIButton>("Prefabs/Tile");
		Add<CardControllerPuzzle>("Prefabs/Tile");

		replace.parent = CardGrid(tile, 3, 3);
		Cards cards = Add<Cards>("UI/Game/Grid");
		cards.screen = Add<UISprite>("UI/StartPanel/Preview");
		cards.startPanel = Tween<TweenScale>("UI/StartPanel", null, null);
	}

	/// <summary>The game's grid: columns by rows copies of the card, dealt when it starts.</summary>
	static GameObject CardGrid(GameObject card, int columns, int rows)
	{
		UIItemStorage storage = Add<UIItemStorage>("UI/Game/Grid");
		storage.maxColumns = columns;
		storage.maxRows = rows;
		storage.maxItemCount = columns * rows;
		storage.template = card;
		Add<UIWidget>("UI/Game/Grid");
		return storage.gameObject;
	}

	/// <summary>A generated maze of walls, coins and clocks; the pony runs from one corner to the end in the other.</summary>
	static void BuildMaze()
	{
		MazeGenerator maze = Add<MazeGenerator>("Maze");
		maze.brickKrzaki = new[] { MazeTile("Prefabs/Bush", "Untagged", false) };
		maze.brickTrawa = new[] { MazeTile("Prefabs/Hedge", "Untagged", false) };
		maze.brickSkala = new[] { MazeTile("Prefabs/Rock", "Untagged", false) };
		maze.trawa = Obj("Prefabs/Grass");
		maze.money = MazeTile("Prefabs/Money", "Money", true);
		maze.clock = MazeTile("Prefabs/Clock", "Clock", true);
		maze.parentBrick = Obj("Maze/Bricks");
		maze.parentTrawa = Obj("Maze/Grass");
		maze.parentMoney = Obj("Maze/Money");
		maze.parentClock = Obj("Maze/Clocks");
		maze.parentBorder = Obj("Maze/Border").transform;
		maze.borderWidth = 2;

		MazeTile("End", "EndMaze", true);
		GameObject player = Obj("Player");
		player.tag = "Player";
		player.AddComponent<Rigidbody2D>().gravityScale = 0f;
		player.AddComponent<Collider2D>();
		player.AddComponent<Animator>();
		player.AddComponent<Maze2DUserControl>();
		player.AddComponent<MazePlayerManager>().clockTime = 10f;
	}

	static GameObject MazeTile(string path, string tag, bool trigger)
	{
		GameObject tile = Obj(path);
		tile.tag = tag;
		tile.AddComponent<Collider2D>().isTrigger = trigger;
		return tile;
	}

	/// <summary>
	/// The jewels board: a grid of cells behind the jewels, pressed and dragged onto a neighbour
	/// to swap them; a cleared jewel shrinks and goes, its run's points float up.
	/// </summary>
	static void BuildJewels()
	{
		GameObject board = Obj("UI/Game/Board");
		// The jewels take the board's layer, which the drag raycast hits.
		board.layer = JewelsLayer;
		JewelsCardCreate jewels = board.AddComponent<JewelsCardCreate>();
		jewels.rows = 8;
		jewels.colums = 8;
		jewels.typeCount = 6;
		// The score label counts up 5 a frame at 30 frames a second, so it stops on the score (tens).
		jewels.speed = 150;
		jewels.prefabParent = board;
		jewels.labelTime = Add<UILabel>("UI/Game/TimeLabel");
		jewels.labelMoney = Add<UILabel>("UI/Game/MoneyLabel");
		jewels.widget = Add<UIWidget>("UI/Game/Frame");
		jewels.widgetBackground = Add<UIWidget>("UI/Game/Background");
		jewels.itemsBackground = Add<UIItemStorage>("UI/Game/Background");
		jewels.itemsBackground.template = Obj("Prefabs/Cell");
		Add<UISprite>("Prefabs/Cell");
		// JewelsCardCreate sizes the cells and then turns the storage on.
		jewels.itemsBackground.enabled = false;

		GameObject points = Obj("Prefabs/Points");
		Add<UILabel>("Prefabs/Points");
		JewelyPoints pointsScript = Add<JewelyPoints>("Prefabs/Points");
		TweenPosition rise = Tween<TweenPosition>("Prefabs/Points", pointsScript, "DestroyPoints");
		rise.to = new Vector3(0f, 60f, 0f);
		rise.enabled = true;
		jewels.particle = points;

		GameObject jewel = Obj("Prefabs/Jewel");
		jewel.layer = JewelsLayer;
		Add<UISprite>("Prefabs/Jewel");
		Add<BoxCollider>("Prefabs/Jewel");
		Add<UIEventTrigger>("Prefabs/Jewel");
		Tween<TweenPosition>("Prefabs/Jewel", null, null).duration = 0.3f;
		JewelInfo info = Add<JewelInfo>("Prefabs/Jewel");
		info.particle = Obj("Prefabs/Sparkle");
		// The cleared jewel's tween: a pause, then DestroyObject shrinks it and, at the second
		// end, removes it.
		Tween<TweenScale>("Prefabs/Jewel", info, "DestroyObject").duration = 0.3f;
		jewels.template = jewel;
	}
}
