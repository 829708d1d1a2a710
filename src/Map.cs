using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grid of cells over the ground plane, centred on a world point; true is a wall. Row 0 is the
/// top (largest z), so rows run top-down as the minimap draws them.
/// </summary>
public class Map : IEnumerable<Coord>
{
    public readonly int width;
    public readonly int height;
    public readonly float cellSize;
    public readonly Vector3 center;

    private readonly bool[,] cells;

    public Map(bool[,] cells, float cellSize, Vector3 center)
    {
        this.cells = cells;
        this.cellSize = cellSize;
        this.center = center;
        width = cells.GetLength(0);
        height = cells.GetLength(1);
    }

    /// <summary>
    /// True for a wall; a cell outside the grid counts as a wall.
    /// </summary>
    public bool this[Coord c] => !Contains(c) || cells[c.x, c.y];

    public bool Contains(Coord c)
    {
        return c.x >= 0 && c.y >= 0 && c.x < width && c.y < height;
    }

    public Coord TransformPosition(Vector3 position)
    {
        return new Coord(Mathf.FloorToInt((position.x - center.x) / cellSize + width / 2f),
            Mathf.FloorToInt(height / 2f - (position.z - center.z) / cellSize));
    }

    public Vector3 CellCenter(Coord c)
    {
        return center + new Vector3((c.x + 0.5f - width / 2f) * cellSize, 0, (height / 2f - c.y - 0.5f) * cellSize);
    }

    public IEnumerator<Coord> GetEnumerator()
    {
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                yield return new Coord(x, y);
            }
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
