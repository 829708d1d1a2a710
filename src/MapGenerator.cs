using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Generates the level's cave centred on this object: random walls smoothed, a wall border, every
/// free cell reachable from the others. Rebuilds the wall colliders and the ground mesh, and moves
/// the spawn points onto free cells.
/// </summary>
public class MapGenerator : MonoBehaviour
{
    public int width = 40;
    public int height = 40;
    public float cellSize = 1f;
    public int fillPercent = 45;
    public int smoothSteps = 5;
    public float wallHeight = 3f;
    // Layer of the wall colliders; must be in Helper.wallsLayerMask.
    public int wallLayer;

    public int spawnsCount;
    public Transform baseSpawn;
    public Transform enemySpawn;
    public List<Transform> spawns = new List<Transform>();

    public Map Map { get; private set; }

    private Transform walls;
    private Transform spawnsRoot;

    public void Generate()
    {
        bool[,] cells = new bool[width, height];
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // Border cells are always walls. Random.Range(0, 100) gives 0–99, so a fillPercent
                // of 45 walls about 45% of the inner cells.
                cells[x, y] = IsBorder(x, y) || Random.Range(0, 100) < fillPercent;
            }
        }

        for (int i = 0; i < smoothSteps; i++)
        {
            cells = Smooth(cells);
        }

        // Connect runs after smoothing so its corridors are not smoothed away, and before Map is
        // built so the map holds them.
        Connect(cells);
        Map = new Map(cells, cellSize, transform.position);

        List<Coord> free = new List<Coord>();
        foreach (Coord c in Map)
        {
            if (!Map[c])
            {
                free.Add(c);
            }
        }

        // Connect leaves at least one free cell, so this index never falls on an empty list.
        Coord baseCell = free[Random.Range(0, free.Count)];
        Coord enemyCell = baseCell;
        // The enemy spawn goes on the free cell farthest from the base; on ties, the first found
        // stays.
        foreach (Coord c in free)
        {
            if (c.SqDistance(baseCell) > enemyCell.SqDistance(baseCell))
            {
                enemyCell = c;
            }
        }

        baseSpawn.position = Map.CellCenter(baseCell);
        enemySpawn.position = Map.CellCenter(enemyCell);

        PlaceSpawns(free, baseCell);
        BuildWalls();

        MeshFilter meshFilter = GetComponent<MeshFilter>();
        if (meshFilter == null)
        {
            meshFilter = gameObject.AddComponent<MeshFilter>();
        }
        // For example, 40 × 40 cells of size 1 give a 40 × 40 mesh.
        meshFilter.mesh = new TerrainMeshGenerator(Map, new Vector2(width * cellSize, height * cellSize)).Generate();
    }

    private bool IsBorder(int x, int y)
    {
        return x == 0 || y == 0 || x == width - 1 || y == height - 1;
    }

    /// <summary>
    /// A cell becomes a wall with more than four walls among its eight neighbours, free with fewer.
    /// </summary>
    private bool[,] Smooth(bool[,] cells)
    {
        // Reading from the old array and writing to a copy means every cell in a step sees its
        // neighbours from the previous step. A cell with exactly four wall neighbours keeps its
        // state.
        bool[,] result = (bool[,])cells.Clone();
        // The border is skipped, so it stays wall and x ± 1, y ± 1 stay in range.
        for (int x = 1; x < width - 1; x++)
        {
            for (int y = 1; y < height - 1; y++)
            {
                int walls = 0;
                for (int i = -1; i <= 1; i++)
                {
                    for (int j = -1; j <= 1; j++)
                    {
                        if ((i != 0 || j != 0) && cells[x + i, y + j])
                        {
                            walls++;
                        }
                    }
                }

                if (walls != 4)
                {
                    result[x, y] = walls > 4;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Links every free region to the largest one by carving a corridor between their closest cells.
    /// </summary>
    private void Connect(bool[,] cells)
    {
        List<List<Coord>> regions = new List<List<Coord>>();
        bool[,] seen = new bool[width, height];
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                if (!cells[x, y] && !seen[x, y])
                {
                    regions.Add(FloodFill(cells, seen, new Coord(x, y)));
                }
            }
        }

        if (regions.Count == 0)
        {
            // With no free cell at all, the centre is freed so Generate still has a cell for the
            // spawns.
            cells[width / 2, height / 2] = false;
            return;
        }

        // Regions are sorted largest first. Each other region joins at its closest pair of cells
        // to everything connected so far, so the cost grows with region size times connected size.
        regions.Sort((a, b) => b.Count.CompareTo(a.Count));
        List<Coord> connected = new List<Coord>(regions[0]);
        for (int r = 1; r < regions.Count; r++)
        {
            Coord from = null, to = null;
            float best = float.MaxValue;
            foreach (Coord a in regions[r])
            {
                foreach (Coord b in connected)
                {
                    float d = a.SqDistance(b);
                    if (d < best)
                    {
                        best = d;
                        from = a;
                        to = b;
                    }
                }
            }

            Carve(cells, from, to);
            connected.AddRange(regions[r]);
        }
    }

    private List<Coord> FloodFill(bool[,] cells, bool[,] seen, Coord start)
    {
        List<Coord> region = new List<Coord>();
        Queue<Coord> queue = new Queue<Coord>();
        queue.Enqueue(start);
        // Cells are marked when queued, not when taken out, so none enters the queue twice. Free
        // cells never touch the array edge because the border stays wall, which keeps neighbour
        // indices in range.
        seen[start.x, start.y] = true;
        while (queue.Count > 0)
        {
            Coord c = queue.Dequeue();
            region.Add(c);
            foreach (Coord n in c.Adjacents())
            {
                if (!cells[n.x, n.y] && !seen[n.x, n.y])
                {
                    seen[n.x, n.y] = true;
                    queue.Enqueue(n);
                }
            }
        }
        return region;
    }

    /// <summary>
    /// Frees a corridor three cells wide from one cell to the other, along x then along y, inside the border.
    /// </summary>
    private void Carve(bool[,] cells, Coord from, Coord to)
    {
        Coord c = new Coord(from.x, from.y);
        while (true)
        {
            cells[c.x, c.y] = false;
            foreach (Coord n in c.Adjacents())
            {
                // The path runs between two free cells and so never lies on the border; only its
                // neighbours can reach the border, and those are left as walls.
                if (!IsBorder(n.x, n.y))
                {
                    cells[n.x, n.y] = false;
                }
            }

            if (c.Equals(to))
            {
                return;
            }
            if (c.x != to.x)
            {
                c.x += c.x < to.x ? 1 : -1;
            }
            else
            {
                c.y += c.y < to.y ? 1 : -1;
            }
        }
    }

    /// <summary>
    /// Puts spawnsCount spawn points on distinct random free cells away from the base when there are enough.
    /// </summary>
    private void PlaceSpawns(List<Coord> free, Coord baseCell)
    {
        if (spawnsRoot != null)
        {
            // Destroy takes effect at frame end, so the old root lingers this frame beside the new
            // one.
            Destroy(spawnsRoot.gameObject);
        }
        spawnsRoot = NewChild("Spawns", transform);
        spawns = new List<Transform>();

        // Spawns keep at least a quarter of the smaller side away from the base: 40 × 40 gives (40
        // / 4)² = 100, that is ten cells.
        float minSqDistance = Mathf.Pow(Mathf.Min(width, height) / 4f, 2);
        List<Coord> candidates = new List<Coord>();
        for (int i = 0; i < spawnsCount; i++)
        {
            // Once every candidate is used, the list is refilled, so a cell repeats only after all
            // were taken; with no far cell, any free cell is used, the base's included.
            if (candidates.Count == 0)
            {
                candidates = free.FindAll(c => c.SqDistance(baseCell) >= minSqDistance);
                if (candidates.Count == 0)
                {
                    candidates = new List<Coord>(free);
                }
            }

            int index = Random.Range(0, candidates.Count);
            Transform spawn = NewChild("Spawn " + i, spawnsRoot);
            spawn.position = Map.CellCenter(candidates[index]);
            candidates.RemoveAt(index);
            spawns.Add(spawn);
        }
    }

    /// <summary>
    /// One box collider tagged "Wall" for each horizontal run of wall cells.
    /// </summary>
    private void BuildWalls()
    {
        if (walls != null)
        {
            Destroy(walls.gameObject);
        }
        walls = NewChild("Walls", transform);

        for (int y = 0; y < height; y++)
        {
            int x = 0;
            while (x < width)
            {
                if (!Map[new Coord(x, y)])
                {
                    x++;
                    continue;
                }

                int start = x;
                while (x < width && Map[new Coord(x, y)])
                {
                    x++;
                }

                Transform wall = NewChild("Wall", walls);
                wall.gameObject.tag = "Wall";
                wall.gameObject.layer = wallLayer;
                // The box is centred between the first and last cell centres and raised by half
                // its height, so its bottom sits at the height of the cell centres. A run from x =
                // 3 to 7 is 5 cells wide and centred on cell 5.
                wall.position = (Map.CellCenter(new Coord(start, y)) + Map.CellCenter(new Coord(x - 1, y))) / 2
                                + Vector3.up * (wallHeight / 2);
                BoxCollider box = wall.gameObject.AddComponent<BoxCollider>();
                box.size = new Vector3((x - start) * cellSize, wallHeight, cellSize);
            }
        }
    }

    private static Transform NewChild(string name, Transform parent)
    {
        Transform child = new GameObject(name).transform;
        child.parent = parent;
        return child;
    }
}
