using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a flat mesh by marching squares over the cells whose value equals the given flag. The
/// control points are the cell centres; the mesh spans the given size, centred on the origin of
/// its local space, row 0 at the top (largest z) like the Map.
/// </summary>
public class MarchingSquaresMeshGenerator
{
    private readonly Map map;
    private readonly Vector2 size;
    private readonly bool value;

    public MarchingSquaresMeshGenerator(Map map, Vector2 size, bool value)
    {
        this.map = map;
        this.size = size;
        this.value = value;
    }

    public Mesh Generate()
    {
        var vertices = new List<Vector3>();
        var triangles = new List<int>();
        // Corners of a square clockwise seen from above: top-left, top-right, bottom-right, bottom-left.
        int[] dx = { 0, 1, 1, 0 };
        int[] dy = { 0, 0, 1, 1 };
        var polygon = new List<Vector3>();

        for (int y = 0; y < map.height - 1; y++)
        {
            for (int x = 0; x < map.width - 1; x++)
            {
                // Walks round the square: each active corner, and the middle of each edge whose
                // corners differ. Every case gives a convex polygon, so a fan triangulates it.
                polygon.Clear();
                for (int i = 0; i < 4; i++)
                {
                    int j = (i + 1) % 4;
                    bool a = IsActive(x + dx[i], y + dy[i]);
                    bool b = IsActive(x + dx[j], y + dy[j]);
                    if (a)
                    {
                        polygon.Add(Point(x + dx[i], y + dy[i]));
                    }
                    if (a != b)
                    {
                        polygon.Add((Point(x + dx[i], y + dy[i]) + Point(x + dx[j], y + dy[j])) / 2);
                    }
                }

                int first = vertices.Count;
                vertices.AddRange(polygon);
                for (int k = 1; k < polygon.Count - 1; k++)
                {
                    triangles.Add(first);
                    triangles.Add(first + k);
                    triangles.Add(first + k + 1);
                }
            }
        }

        var mesh = new Mesh();
        mesh.vertices = vertices.ToArray();
        mesh.triangles = triangles.ToArray();
        mesh.RecalculateNormals();
        return mesh;
    }

    private bool IsActive(int x, int y)
    {
        return map[new Coord(x, y)] == value;
    }

    private Vector3 Point(int x, int y)
    {
        return new Vector3((x + 0.5f) / map.width * size.x - size.x / 2, 0, size.y / 2 - (y + 0.5f) / map.height * size.y);
    }
}
