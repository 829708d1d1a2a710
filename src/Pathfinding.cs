using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A* over the free cells of a map, moving to the four adjacent cells.
/// </summary>
public class Pathfinding
{
    private readonly Map map;

    public Pathfinding(Map map)
    {
        this.map = map;
    }

    /// <summary>
    /// The cell centres from the start cell to the target cell, at the height of from; never empty.
    /// When the target cannot be reached (a wall or outside the map) the path ends at the
    /// reached cell nearest to it. skipStart leaves out the start cell when the path has more.
    /// </summary>
    public List<Vector3> FindPath(Vector3 from, Vector3 to, bool skipStart = false)
    {
        Coord start = map.TransformPosition(from);
        Coord goal = map.TransformPosition(to);

        var cameFrom = new Dictionary<Coord, Coord>();
        var cost = new Dictionary<Coord, int> { [start] = 0 };
        var closed = new HashSet<Coord>();
        var open = new List<Coord> { start };
        Coord best = start;

        while (open.Count > 0)
        {
            // The open cell with the lowest cost plus distance left.
            Coord current = open[0];
            foreach (Coord c in open)
            {
                if (cost[c] + Distance(c, goal) < cost[current] + Distance(current, goal))
                {
                    current = c;
                }
            }
            open.Remove(current);
            closed.Add(current);

            if (Distance(current, goal) < Distance(best, goal))
            {
                best = current;
            }

            if (current.Equals(goal))
            {
                break;
            }

            foreach (Coord next in current.Adjacents())
            {
                int nextCost = cost[current] + 1;
                if (map[next] || closed.Contains(next) || (cost.TryGetValue(next, out int known) && known <= nextCost))
                {
                    continue;
                }

                cost[next] = nextCost;
                cameFrom[next] = current;
                if (!open.Contains(next))
                {
                    open.Add(next);
                }
            }
        }

        var path = new List<Vector3>();
        for (Coord c = best; c != null; c = cameFrom.TryGetValue(c, out Coord previous) ? previous : null)
        {
            Vector3 point = map.CellCenter(c);
            point.y = from.y;
            path.Insert(0, point);
        }

        if (skipStart && path.Count > 1)
        {
            path.RemoveAt(0);
        }

        return path;
    }

    private static int Distance(Coord a, Coord b)
    {
        return Mathf.Abs(a.x - b.x) + Mathf.Abs(a.y - b.y);
    }
}
