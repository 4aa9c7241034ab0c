using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MazeGenerator : MonoBehaviour
{

    public int width = 30;
    public int height = 30;

    public GameObject[] brickKrzaki;
    public GameObject[] brickTrawa;
    public GameObject[] brickSkala;
    public GameObject trawa;
    public GameObject money;
    public GameObject clock;

    public GameObject parentBrick;
    public GameObject parentTrawa;
    public GameObject parentMoney;
    public GameObject parentClock;

    public Transform parentBorder;
    public int borderWidth;

    public int selectBrick = 0;

    private int[,] Maze;

    private List<Vector3> pathMazes = new List<Vector3>();

    private Stack<Vector2> _tiletoTry = new Stack<Vector2>();

    private List<Vector2> offsets = new List<Vector2>() 
    {
        new Vector2(0, 1), new Vector2(0, -1), new Vector2(1, 0), new Vector2(-1, 0)
    };

    private System.Random rnd = new System.Random();

    private Vector2 _currentTile;

    private static MazeGenerator instance;

    public Vector2 CurrentTile
    {
        get { return _currentTile; }
        private set
        {
            if (value.x < 1 || value.x >= width - 1 || value.y < 1 || value.y >= height - 1)
            {
                throw new ArgumentException("CurrentTile must be within the one tile border all around the maze");
            }

            // A tile with both coordinates even is a pillar that is never carved, so every tunnel
            // keeps walls on its sides; starting at (1, 1), a cell such as (2, 2) never becomes a
            // tunnel.
            if (value.x % 2 == 1 || value.y % 2 == 1) 
            {
                _currentTile = value;
            }
            else
            {
                throw new ArgumentException("The current square must not be both on an even X-axis and an even Y-axis, to ensure we can get walls around all tunnels");
            }
        }
    }

    public static MazeGenerator Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        // The last MazeGenerator to run Awake is the one Instance returns.
        instance = this;
        // The integer Range excludes its maximum, so the style is 0, 1 or 2, picked once so maze
        // walls and border match.
        selectBrick = UnityEngine.Random.Range(0, 3);
    }


    private void Start()
    {
        GenerateMaze();

        CreateLeftRightBorder();

        // Runs only after the maze and both borders are built.
        MazePlayerManager.instance.SetPlayerPosition(height);

        MazePlayerManager.instance.SetEndPosition(width);
    }

    private void GenerateMaze()
    {
        GameObject prefab = null;

        Maze = new int[width, height];

        for (int x = 0; x < width; x++)
            for (int y = 0; y < height; y++)
            {
                // Every cell starts as a wall with grass underneath; CreateMaze only carves
                // tunnels into this grid.
                Maze[x, y] = 1;

                prefab = Instantiate(trawa, new Vector2(1f, 1f), Quaternion.identity) as GameObject;

                // Tiles sit 0.65 of their scale apart; with scale 1, cell (10, 4) lands at (6.5,
                // 2.6).
                prefab.transform.position = new Vector3((x * prefab.transform.localScale.x) * 0.65f, (y * prefab.transform.localScale.y) * 0.65f, 0f);

                prefab.name = x + " " + y;

                prefab.transform.parent = parentTrawa.transform;
            }

        // The start must be inside the border and not on two even axes, or the setter throws.
        // Pushing it is what lets the CreateMaze loop run at all.
        CurrentTile = Vector2.one;

        _tiletoTry.Push(CurrentTile);

        Maze = CreateMaze();

        GameObject brick = null;

        GameObject coin = null;

        GameObject prefabClock = null;
      
        // Counts down once per coin; at zero the next path tile gets a clock instead and the count
        // restarts. The first 40 coin tiles come first, then a clock on the 41st path tile. The
        // tile at (28, 1) gets neither and does not move the count.
        int coinsUntilClock = 40;

        for (int x = 0; x <= Maze.GetUpperBound(0); x++)

            for (int y = 0; y <= Maze.GetUpperBound(1); y++)

            {
                if (Maze[x, y] == 1)
                {
                    brick = GameObjectPrefab();

                    brick.transform.position = new Vector3((x * brick.transform.localScale.x) * 0.65f, (y * brick.transform.localScale.y) * 0.65f, 0f);

                    brick.name = x + " " + y;

                    brick.transform.parent = parentBrick.transform;

                }
                else if (Maze[x, y] == 0)
                {
                    if (coinsUntilClock == 0)
                    {
                        prefabClock = Instantiate(clock, new Vector2(1f, 1f), Quaternion.identity) as GameObject;

                        // Column x = 0 is never carved, so brick already holds a wall whose
                        // scale puts this item on the same grid as the walls.
                        prefabClock.transform.position = new Vector3((x * brick.transform.localScale.x) * 0.65f, (y * brick.transform.localScale.y) * 0.65f, 0f);

                        prefabClock.name = x + " " + y;

                        prefabClock.transform.parent = parentClock.transform;

                        // Records each tile that received a clock or a coin.
                        pathMazes.Add(new Vector3(x, y, 0));

                        coinsUntilClock = 40;
                    }
                    else if (x == 28 && y == 1)
                    {

                    }
                    else
                    {
                        coin = Instantiate(money, new Vector2(1f, 1f), Quaternion.identity) as GameObject;

                        coin.transform.position = new Vector3((x * brick.transform.localScale.x) * 0.65f, (y * brick.transform.localScale.y) * 0.65f, 0f);

                        coin.name = x + " " + y;

                        coin.transform.parent = parentMoney.transform;

                        pathMazes.Add(new Vector3(x, y, 0));

                        coinsUntilClock--;
                    }
                    
                }
            }
    }

    public  int[,] CreateMaze()
    {       
        // Depth-first carving: the loop ends only when backtracking has emptied the stack. Popped
        // tiles were valid when pushed, so the setter does not throw here.
        while (_tiletoTry.Count > 0)
        {
            // sets the cell to a tunnel
            Maze[(int)CurrentTile.x, (int)CurrentTile.y] = 0;
            // get all neighbours that is a wall and has three walls around itself
            List<Vector2> neighbors = GetValidNeighbors(CurrentTile);
            // if we have at least one valid neighbour

            if (neighbors.Count > 0)
            {
                // push it to the stack
                _tiletoTry.Push(CurrentTile);

                // selects a random neighbor
                CurrentTile = neighbors[rnd.Next(neighbors.Count)];
            }
            else
            {
                // set the current square to the square on top of the stack
                CurrentTile = _tiletoTry.Pop();
            }
        }

        return Maze;
    }

    //returns all neighbors to centerTile that is a wall, and has three walls around itself
    private List<Vector2> GetValidNeighbors(Vector2 centerTile)
    {
        // CurrentTile stays within 1..width-2 and 1..height-2, so every neighbour checked here
        // indexes inside the array.
        List<Vector2> validNeighbors = new List<Vector2>();

        // check all four directions around the tile
        foreach (Vector2 offset in offsets)
        {
            //Find the neighbor's position
            Vector2 toCheck = new Vector2(centerTile.x + offset.x, centerTile.y + offset.y);
            // make sure the tile doesn't resolve to be on an even X- and Y-axis, to avoid tunnel-walls
            if (toCheck.x % 2 == 1 || toCheck.y % 2 == 1)
            {
                // if isn't already a tunnel indicate a wall
                if (Maze[(int)toCheck.x, (int)toCheck.y] == 1)
                {
                    // if has three walls around itself
                    if (HasThreeWallsIntact(toCheck))
                    {
                        //Yes, add it to the list of available positions
                        validNeighbors.Add(toCheck);
                    }
                }
            }
        }

        //Return the available neighbors
        return validNeighbors;
    }

    // checks if a Vector2 has three walls around it
    private bool HasThreeWallsIntact(Vector2 tile)
    {
        // counter for walls
        int intactWalls = 0;

        //Check all four directions around the tile
        foreach (Vector2 offset in offsets)
        {
            // find the neighbors position
            Vector2 toCheck = new Vector2(tile.x + offset.x, tile.y + offset.y);

            // make sure tile is in bounds
            if (IsInside(toCheck))
            {
                // check if the neighbor is a wall
                if (Maze[(int)toCheck.x, (int)toCheck.y] == 1)
                {
                    //Increment the counter
                    intactWalls++;
                }
            }
        }

        // Check if there are three walls around the square
        return intactWalls == 3;
    }

    // check if Vector2 is inside the bounds of the maze

    private bool IsInside(Vector2 p)
    {

        // Cells outside the grid do not count as walls, so a tile on the outer edge has at most
        // two wall neighbours besides the tunnel it is reached from and is never carved; this
        // keeps the outer ring solid.
        return p.x >= 0 && p.y >= 0 && p.x < width && p.y < height;

    }

    private void CreateLeftRightBorder()
    {
        // Left columns run from -1 down to -borderWidth, right ones from width to width +
        // borderWidth - 1; with width 30 and borderWidth 2 that is -1, -2, 30 and 31. A
        // borderWidth of zero or less adds no columns.
        for (int x = -1; x >= -borderWidth; x--)
        {
            for (int y = 0; y < height; y++)
            {
                GameObject prefab2 = GameObjectPrefab();

                prefab2.transform.position = new Vector3((x * prefab2.transform.localScale.x) * 0.65f, (y * prefab2.transform.localScale.y) * 0.65f, 0f);

                prefab2.name = x + " " + y;

                prefab2.transform.parent = parentBorder;

                GameObject prefab = Instantiate(trawa, new Vector2(1f, 1f), Quaternion.identity) as GameObject;

                prefab.transform.position = new Vector3((x * prefab2.transform.localScale.x) * 0.65f, (y * prefab2.transform.localScale.y) * 0.65f, 0f);

                prefab.name = x + " " + y;

                prefab.transform.parent = parentBorder;
            }
        }

        for (int x = width; x < width + borderWidth; x++)
        {
            for (int y = 0; y < height; y++)
            {
                GameObject prefab2 = GameObjectPrefab();

                prefab2.transform.position = new Vector3((x * prefab2.transform.localScale.x) * 0.65f, (y * prefab2.transform.localScale.y) *0.65f, 0f);

                prefab2.name = x + " " + y;

                prefab2.transform.parent = parentBorder;

                GameObject prefab = Instantiate(trawa, new Vector2(1f, 1f), Quaternion.identity) as GameObject;

                prefab.transform.position = new Vector3((x * prefab2.transform.localScale.x) * 0.65f, (y * prefab2.transform.localScale.y) * 0.65f, 0f);

                prefab.name = x + " " + y;

                prefab.transform.parent = parentBorder;
            }
        }
    }

    private GameObject GameObjectPrefab()
    {
        GameObject prefab;

        if (selectBrick == 0)
        {
            prefab = Instantiate(brickKrzaki[UnityEngine.Random.Range(0, brickKrzaki.Length)], new Vector2(1f, 1f), Quaternion.identity) as GameObject;
        }
        else if (selectBrick == 1)
        {
            prefab = Instantiate(brickTrawa[UnityEngine.Random.Range(0, brickTrawa.Length)], new Vector2(1f, 1f), Quaternion.identity) as GameObject;
        }
        else
        {
            // Any selectBrick other than 0 or 1 uses brickSkala.
            prefab = Instantiate(brickSkala[UnityEngine.Random.Range(0, brickSkala.Length)], new Vector2(1f, 1f), Quaternion.identity) as GameObject;
        }

        return prefab;
    }
}
