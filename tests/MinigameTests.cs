using System.IO;
using UnityEngine;
using Xunit;

public class MinigameTests : GameTest
{
	const int StartMoney = 1000;

	/// <summary>
	/// A saved game whose pony stands in the Entertainment Center, and the minigame level loaded
	/// as its door loads it (ECTeleportController: the game id to load, then the level).
	/// </summary>
	void Enter(string level, PWGlobal.ScenarioType scenario = PWGlobal.ScenarioType.SINGLE)
	{
		GameObject g = new GameObject("generator");
		PonyAIGenerator generator = g.AddComponent<PonyAIGenerator>();
		generator.furColors = new[] { Color.red };
		generator.hairColors = new[] { Color.blue };
		generator.tailColors = new[] { Color.green };
		generator.glassesColors = new[] { Color.black };
		GameContainer gc = new GameContainer();
		gc.gameId = "0000";
		Pony pony = new Pony();
		pony.name = "Daisy";
		pony.hair = 1;
		pony.tail = 2;
		pony.blanket = -1;
		pony.glasses = -1;
		pony.tattoo = -1;
		pony.customizedPonyLook = PWUtilities.CreateCustomizedPonyLook(pony);
		gc.ponies = new[] { pony };
		gc.info = new GeneralInfo();
		gc.info.profileName = "Anna";
		gc.info.scenarioType = (int)scenario;
		gc.info.money = StartMoney;
		gc.info.weather = new Weather();
		gc.info.lastLocation = PWGlobal.Location["EC"];
		gc.poniesAI = generator.GeneratePonies(gc.info.dateTimeInfo);
		gc.buildedItems = new BuildedItem[0];
		gc.backpack = new Backpack();
		Object.Destroy(g);
		Directory.CreateDirectory(Path.Combine(Persistent, "Save"));
		DataManager.instance.gc = gc;
		DataManager.instance.SaveGame();

		DataManager.gameIdToLoad = "0000";
		Application.LoadLevel(level);
		Host.Step();
	}

	static MinigameManager Manager { get { return MinigameManager.instance; } }

	[Fact]
	public void MemoryPairsWinWithTheTimeLeftAndAgainReplays()
	{
		Enter("Memory", PWGlobal.ScenarioType.TUTORIAL);
		Click("UI/StartPanel/StartButton");
		// The cards show for the start delay, then turn down.
		Wait(2.5f);
		GameObject grid = Find("UI/Game/Grid");
		Assert.Equal(12, grid.transform.childCount);
		string Face(int i) { return Find("UI/Game/Grid/Card " + i + "/Reverse").GetComponent<UISprite>().spriteName; }

		// A miss turns both back; then every pair.
		int other = Face(1) != Face(0) ? 1 : 2;
		Click("UI/Game/Grid/Card 0");
		Click("UI/Game/Grid/Card " + other);
		Wait(1.5f);
		Assert.Equal(0, Manager.points);
		// A third card clicked while a pair still turns stays down.
		int mate = System.Linq.Enumerable.First(System.Linq.Enumerable.Range(1, 11), j => Face(j) == Face(0));
		Click("UI/Game/Grid/Card 0");
		Click("UI/Game/Grid/Card " + mate);
		Click("UI/Game/Grid/Card " + (mate == 1 ? 2 : 1));
		Wait(0.6f);
		Assert.Equal(0f, Find("UI/Game/Grid/Card " + (mate == 1 ? 2 : 1)).transform.localEulerAngles.y);
		bool[] done = new bool[12];
		done[0] = done[mate] = true;
		for (int i = 0; i < 12; i++)
		{
			for (int j = i + 1; j < 12 && !done[i]; j++)
			{
				if (!done[j] && Face(i) == Face(j))
				{
					done[i] = done[j] = true;
					Click("UI/Game/Grid/Card " + i);
					Click("UI/Game/Grid/Card " + j);
					Wait(0.6f);
				}
			}
		}
		Assert.True(Manager.isGameOver);
		int points = Manager.points;
		Assert.Equal(60 + MinigameTimeManager.instance.GetTime(), points);
		Assert.Equal("VICTORY", Label("UI/EndPanel/Banner/TitleLabel"));
		Assert.Equal("POINTS: " + points, Label("UI/EndPanel/PointsLabel"));

		Click("UI/EndPanel/AgainButton");
		GameContainer saved = Saved();
		Assert.Equal(StartMoney + points, saved.info.money);
		Assert.Equal(1, saved.ponies[0].medalMemory);
		Assert.Equal(1, saved.ponies[0].wonContests);
		Assert.Equal(1, saved.ponies[0].tutMemoryPlayed);
		Assert.Equal("Memory", saved.info.lastMinigame);
		Wait(1.5f);
		Assert.Equal("Memory", Application.loadedLevelName);
		Assert.False(Manager.isGameOver);
		Assert.Equal(0, Manager.points);
		AssertNoErrors();
	}

	[Fact]
	public void PuzzleTilesSwappedIntoPlaceWin()
	{
		Enter("Puzzle");
		Click("UI/StartPanel/StartButton");
		Transform grid = Find("UI/Game/Grid").transform;
		Assert.Equal(9, grid.childCount);
		string Tile(int i) { return grid.GetChild(i).GetComponent<UIButton>().normalSprite; }
		Assert.Contains(System.Linq.Enumerable.Range(0, 9), i => Tile(i) != grid.GetChild(i).name);

		// Each place in turn gets its tile: click it, then the tile that belongs there.
		for (int i = 0; i < 9; i++)
		{
			for (int j = i + 1; j < 9 && Tile(i) != grid.GetChild(i).name; j++)
			{
				if (Tile(j) == grid.GetChild(i).name)
				{
					Host.Click(grid.GetChild(i).gameObject);
					Host.Click(grid.GetChild(j).gameObject);
					Wait(0.5f);
				}
			}
		}
		Assert.True(Manager.isGameOver);
		int points = Manager.points;
		Assert.Equal(MinigameTimeManager.instance.GetTime() * 2 * 2, points);
		Assert.Equal("POINTS: " + points, Label("UI/EndPanel/PointsLabel"));
		Host.Step();
		Assert.Equal(points + "", Label("UI/Hud/PointsLabel"));

		Click("UI/EndPanel/ExitButton");
		GameContainer saved = Saved();
		Assert.Equal(StartMoney + points, saved.info.money);
		Assert.Equal(2, saved.ponies[0].medalPuzzle);
		Assert.Equal(1, saved.ponies[0].wonContests);
		AssertNoErrors();
	}

	[Fact]
	public void MazeCoinsClockAndEndWin()
	{
		Enter("Maze");
		Click("UI/StartPanel/StartButton");
		GameObject player = Find("Player");
		Assert.Equal(new Vector3(0.65f, 29 * 0.65f - 0.65f, 0f), player.transform.position);
		Host.HoldKey(KeyCode.LeftArrow, true);
		Host.Step();
		Assert.Equal(-10f, player.GetComponent<Rigidbody2D>().velocity.x);
		// A key held down keeps the pony going.
		Host.Step();
		Assert.Equal(-10f, player.GetComponent<Rigidbody2D>().velocity.x);
		Host.HoldKey(KeyCode.LeftArrow, false);

		// The pony runs over every coin and a clock, then reaches the end.
		Transform coins = Find("Maze/Money").transform;
		int count = coins.childCount;
		Assert.True(count > 100);
		for (int i = 0; i < count; i++)
		{
			Touch(player, coins.GetChild(i).gameObject);
		}
		Host.Step();
		Assert.Equal(0, coins.childCount);
		Assert.Equal(count - 1, Manager.points);
		int time = MinigameTimeManager.instance.GetTime();
		Touch(player, Find("Maze/Clocks").transform.GetChild(0).gameObject);
		Assert.Equal(time + 10, MinigameTimeManager.instance.GetTime());
		Touch(player, Find("End"));
		Assert.True(Manager.isGameOver);
		Assert.Equal(count - 1 + time + 10, Manager.points);

		Click("UI/EndPanel/ExitButton");
		GameContainer saved = Saved();
		Assert.Equal(StartMoney + count - 1 + time + 10, saved.info.money);
		Assert.Equal(3, saved.ponies[0].medalMaze);
		AssertNoErrors();
	}

	/// <summary>The pony runs into the object's trigger (there is no physics to move it there).</summary>
	static void Touch(GameObject player, GameObject other)
	{
		player.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>(), SendMessageOptions.RequireReceiver);
	}

	[Fact]
	public void JewelsRunsScoreAndTheTimeOutBanksThem()
	{
		Enter("JewelsFinal", PWGlobal.ScenarioType.SPORTSCHAMPION);
		Click("UI/StartPanel/StartButton");
		JewelsCardCreate board = JewelsCardCreate.instance;
		Assert.Equal(64, Find("UI/Game/Background").transform.childCount);

		// Runs made by pressing a jewel and dragging it onto a neighbour, up to a gold medal's points.
		while (Manager.points <= 250 && !Manager.isGameOver)
		{
			Swap(board);
			Wait(2.5f);
		}
		Assert.Equal(Manager.points + "", Label("UI/Hud/PointsLabel"));
		Assert.Equal(64, board.prefabParent.GetComponentsInChildren<JewelInfo>().Length);

		// Time out: in the jewels the round is won with the points made.
		Wait(120f);
		Assert.True(Manager.isGameOver);
		Assert.Equal("VICTORY", Label("UI/EndPanel/Banner/TitleLabel"));
		int points = Manager.points;
		Assert.Equal(points + "", Label("UI/Game/MoneyLabel"));
		Click("UI/EndPanel/ExitButton");
		GameContainer saved = Saved();
		Assert.Equal(StartMoney + points, saved.info.money);
		Assert.Equal(3, saved.ponies[0].medalJewels);
		Assert.Equal(16, saved.info.scenarioProgress);
		Assert.Equal(1, saved.ponies[0].wonContests);
		AssertNoErrors();
	}

	[Fact]
	public void JewelsClearedRunsLetTheJewelsAboveFall()
	{
		Enter("JewelsFinal");
		Click("UI/StartPanel/StartButton");
		JewelsCardCreate board = JewelsCardCreate.instance;
		// A column of four (column 3, rows 2 to 5): the jewel in row 1 falls four rows.
		Clear(board, new[] { 3, 2, 5, 3, 3, 5, 3, 5, 5, 4, 4, 5 }, 3, 4, 4, 4, 3, 1, 3, 5);
		// A corner: a row and a column of three that share the jewel swapped into (3, 4).
		Clear(board, new[] { 3, 2, 5, 3, 3, 5, 4, 4, 5, 5, 4, 5, 2, 4, 5 }, 2, 4, 3, 4, 3, 1, 3, 4);
		// One swap makes a run in row 3 and one in row 4: columns 3 to 5 each lose two jewels.
		Clear(board, new[] { 3, 3, 1, 3, 4, 5, 4, 3, 5, 5, 3, 5, 4, 4, 1, 5, 4, 1 }, 3, 3, 3, 4, 3, 0, 3, 2);
		AssertNoErrors();
	}

	/// <summary>
	/// A board of five types with no run, cells given as x, y, type; the jewel at (x1, y1) dragged
	/// onto (x2, y2). Once the runs are cleared, the jewel that was at (fromX, fromY) is at (toX, toY)
	/// and every cell holds its own live jewel, in its place and of its type, and no other is left.
	/// </summary>
	static void Clear(JewelsCardCreate board, int[] cells, int x1, int y1, int x2, int y2, int fromX, int fromY, int toX, int toY)
	{
		for (int x = 0; x < 8; x++)
		{
			for (int y = 0; y < 8; y++)
			{
				Put(board, x, y, (x + 2 * y) % 5);
			}
		}
		for (int i = 0; i < cells.Length; i += 3)
		{
			Put(board, cells[i], cells[i + 1], cells[i + 2]);
		}
		GameObject falling = board.jewels[fromX, fromY].go;
		Host.Click(board.jewels[x1, y1].go);
		Host.Step();
		Host.PointAt(board.jewels[x2, y2].go);
		Host.Step();
		// The runs go and the jewels fall; the next check for runs comes later.
		Wait(1.5f);
		Assert.Same(falling, board.jewels[toX, toY].go);
		for (int x = 0; x < 8; x++)
		{
			for (int y = 0; y < 8; y++)
			{
				GameObject go = board.jewels[x, y].go;
				Assert.True(go != null, "no jewel at " + x + "," + y);
				Assert.Equal(new Vector2(x, y), go.GetComponent<JewelInfo>().index);
				Assert.Equal(new Vector3(10 + (x + 0.5f) * 128, -10 - (y + 0.5f) * 128, 0), go.transform.localPosition);
				Assert.Equal("gem" + (board.jewels[x, y].type + 1), go.GetComponent<UISprite>().spriteName);
			}
		}
		Assert.Equal(64, board.prefabParent.GetComponentsInChildren<JewelInfo>().Length);
	}

	static void Put(JewelsCardCreate board, int x, int y, int type)
	{
		board.jewels[x, y].type = type;
		board.jewels[x, y].go.GetComponent<UISprite>().spriteName = "gem" + (type + 1);
	}

	/// <summary>Presses the first jewel that makes a run when swapped with a neighbour, and drags onto that neighbour.</summary>
	static void Swap(JewelsCardCreate board)
	{
		for (int x = 0; x < 8; x++)
		{
			for (int y = 0; y < 8; y++)
			{
				int x2 = x < 7 && RunAfterSwap(board, x, y, x + 1, y) ? x + 1 : x;
				int y2 = x2 == x && y < 7 && RunAfterSwap(board, x, y, x, y + 1) ? y + 1 : y;
				if (x2 != x || y2 != y)
				{
					Host.Click(board.jewels[x, y].go);
					Host.Step();
					Host.PointAt(board.jewels[x2, y2].go);
					Host.Step();
					return;
				}
			}
		}
		throw new System.InvalidOperationException("no move on the board");
	}

	/// <summary>Whether swapping the two cells' types makes a run of three or more.</summary>
	static bool RunAfterSwap(JewelsCardCreate board, int x1, int y1, int x2, int y2)
	{
		int[,] t = new int[8, 8];
		for (int x = 0; x < 8; x++)
		{
			for (int y = 0; y < 8; y++)
			{
				t[x, y] = board.jewels[x, y].type;
			}
		}
		int swap = t[x1, y1];
		t[x1, y1] = t[x2, y2];
		t[x2, y2] = swap;
		for (int x = 0; x < 8; x++)
		{
			for (int y = 0; y < 8; y++)
			{
				if ((x < 6 && t[x, y] == t[x + 1, y] && t[x, y] == t[x + 2, y]) || (y < 6 && t[x, y] == t[x, y + 1] && t[x, y] == t[x, y + 2]))
				{
					return true;
				}
			}
		}
		return false;
	}

	[Fact]
	public void RunnerRoundLostByTimeAfterAPause()
	{
		Enter("Runner");
		Wait(2f);
		Assert.Equal("", Label("UI/Hud/TimeLabel"));
		Click("UI/StartPanel/StartButton");
		Wait(9.5f);
		Assert.Equal("00:50", Label("UI/Hud/TimeLabel"));
		Host.PressKey(KeyCode.P);
		Wait(10f);
		Assert.True(MinigameTimeManager.instance.pause);
		Assert.Equal("00:50", Label("UI/Hud/TimeLabel"));
		Host.PressKey(KeyCode.P);
		Wait(51f);
		Assert.True(Manager.isGameOver);
		Assert.Equal("GAME_OVER", Label("UI/EndPanel/Banner/TitleLabel"));

		Click("UI/EndPanel/ExitButton");
		GameContainer saved = Saved();
		Assert.Equal(StartMoney, saved.info.money);
		Assert.Equal(0, saved.ponies[0].medalRunner);
		Assert.Equal(0, saved.ponies[0].wonContests);
		Assert.Equal(1, saved.ponies[0].attendedContests);
		AssertNoErrors();
	}

	[Fact]
	public void ExitReturnsToTheEntertainmentCenterAtTheGamesDoor()
	{
		Enter("Puzzle");
		Click("UI/StartPanel/StartButton");
		Host.PressKey(KeyCode.Escape);
		Wait(1.5f);
		Assert.True(Manager.confirm);
		Assert.Equal(0f, Time.timeScale);
		Click("UI/ExitQuestion/YesButton");
		Assert.Equal("Puzzle", Saved().info.lastMinigame);
		Wait(8f);
		Assert.Equal(PWGlobal.Location["EC"], Application.loadedLevelName);
		Vector3 door = MinigameTeleportsManager.instance.teleportControllers[1].spawnPoint.position;
		Assert.Equal(door, GameObject.FindGameObjectWithTag("Player").transform.position);
		AssertNoErrors();
	}
}
