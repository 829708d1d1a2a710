/*
 * Checks the map generator, the grid map and pathfinding. Generate builds a seeded map in a fresh
 * scene, and WallMap makes a small fixed grid with one gapped wall. The tests check the border and
 * that every spawn can be reached, that paths go around walls, that world positions and cells
 * convert both ways, and that the ground mesh covers the free cells only.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MapTests
    {
        private static MapGenerator Generate(Vector3 position, int spawnsCount)
        {
            Host.Reset();
            // A fixed seed gives the same map on every run.
            Random.InitState(7);
            MapGenerator generator = null;
            Host.LoadScene(() =>
            {
                generator = new GameObject("MapGenerator").AddComponent<MapGenerator>();
                generator.transform.position = position;
                generator.wallLayer = 8;
                generator.baseSpawn = new GameObject("BaseSpawn").transform;
                generator.enemySpawn = new GameObject("EnemySpawn").transform;
            });
            generator.spawnsCount = spawnsCount;
            generator.Generate();
            Host.Step();
            return generator;
        }

        // A 7 x 7 map: the border and a wall at x = 3 from y = 1 to y = 4, open at y = 5.
        private static Map WallMap(Vector3 center, float cellSize)
        {
            bool[,] cells = new bool[7, 7];
            for (int x = 0; x < 7; x++)
            {
                for (int y = 0; y < 7; y++)
                {
                    // The border plus x = 3 for y below 5; y = 0 is already border, so this wall
                    // covers y 1 to 4, and (3, 5) is the only way between the halves.
                    cells[x, y] = x == 0 || y == 0 || x == 6 || y == 6 || (x == 3 && y < 5);
                }
            }
            return new Map(cells, cellSize, center);
        }

        [Fact]
        public void GeneratedMapHasBorderAndEverySpawnReachable()
        {
            MapGenerator generator = Generate(Vector3.zero, 8);
            Map map = generator.Map;

            Assert.Equal(8, generator.spawns.Count);
            // A cell outside the map, at x = -1, reads as wall.
            Assert.True(map[new Coord(-1, 3)]);
            Assert.All(map.Where(c => c.x == 0 || c.y == 0 || c.x == map.width - 1 || c.y == map.height - 1),
                c => Assert.True(map[c]));

            Coord baseCell = map.TransformPosition(generator.baseSpawn.position);
            // Breadth-first search over free neighbours from the base cell; reaching as many cells
            // as there are free cells means no free pocket is cut off.
            var reached = new HashSet<Coord> { baseCell };
            var queue = new Queue<Coord>(reached);
            while (queue.Count > 0)
            {
                foreach (Coord n in queue.Dequeue().Adjacents().Where(n => !map[n] && reached.Add(n)))
                {
                    queue.Enqueue(n);
                }
            }
            Assert.Equal(map.Count(c => !map[c]), reached.Count);
            Assert.All(generator.spawns.Append(generator.enemySpawn),
                t => Assert.Contains(map.TransformPosition(t.position), reached));

            // The wall colliders stop a line from outside the map to the base.
            Vector3 basePosition = generator.baseSpawn.position + Vector3.up * 0.2f;
            // Mask 1 << 8 selects layer 8, the wallLayer set in Generate.
            Assert.True(Physics.Linecast(new Vector3(-100, 0.2f, basePosition.z), basePosition, 1 << 8));
        }

        [Fact]
        public void FindPathGoesAroundAWall()
        {
            Map map = WallMap(Vector3.zero, 1);
            var pathfinding = new Pathfinding(map);
            Vector3 from = map.CellCenter(new Coord(1, 1));
            Vector3 to = map.CellCenter(new Coord(5, 1));

            List<Vector3> path = pathfinding.FindPath(from, to);
            List<Coord> cells = path.Select(map.TransformPosition).ToList();

            Assert.Equal(new Coord(1, 1), cells[0]);
            Assert.Equal(new Coord(5, 1), cells[cells.Count - 1]);
            // Any path must cross the gap at (3, 5); each step has square distance 1, one cell
            // along one axis.
            Assert.Contains(new Coord(3, 5), cells);
            Assert.All(cells, c => Assert.False(map[c]));
            for (int i = 1; i < cells.Count; i++)
            {
                Assert.Equal(1f, cells[i].SqDistance(cells[i - 1]));
            }
            // A re-plan leaves out the start cell; a path inside one cell stays non-empty.
            Assert.Equal(path.Skip(1), pathfinding.FindPath(from, to, true));
            Assert.Single(pathfinding.FindPath(from, from, true));
        }

        [Fact]
        public void TransformPositionAndCellCenterAgree()
        {
            // Cell size 2 on a 7-cell side spans 14 units around (10, -4): cell (0, 0) centers at
            // x = 10 - 7 + 1 = 4 and z = -4 + 7 - 1 = 2, so row 0 lies at the largest z.
            Map map = WallMap(new Vector3(10, 0, -4), 2);

            foreach (Coord c in map)
            {
                Vector3 center = map.CellCenter(c);
                Assert.Equal(c, map.TransformPosition(center));
                // An offset of 0.9 stays inside a cell's half-size of 1, and the height of 5 is
                // ignored.
                Assert.Equal(c, map.TransformPosition(center + new Vector3(0.9f, 5, -0.9f)));
            }
            Assert.Equal(49, map.Count());
            Assert.Equal(new Vector3(4, 0, 2), map.CellCenter(new Coord(0, 0)));
            // x = -10 is outside the map's x span of 3 to 17, so it reads as wall.
            Assert.True(map[map.TransformPosition(new Vector3(-10, 0, 0))]);
        }

        [Fact]
        public void GroundMeshCoversTheFreeCells()
        {
            MapGenerator generator = Generate(new Vector3(5, 0, -3), 0);
            Map map = generator.Map;
            Mesh mesh = generator.GetComponent<MeshFilter>().mesh;
            Vector3[] v = mesh.vertices;
            int[] t = mesh.triangles;

            foreach (Coord c in map)
            {
                // Mesh vertices are local to the generator, so the cell center is shifted by its
                // position.
                Vector3 p = map.CellCenter(c) - generator.transform.position;
                bool covered = false;
                for (int i = 0; i < t.Length && !covered; i += 3)
                {
                    covered = InTriangle(p, v[t[i]], v[t[i + 1]], v[t[i + 2]]);
                }
                Assert.Equal(!map[c], covered);
            }
        }

        private static bool InTriangle(Vector3 p, Vector3 a, Vector3 b, Vector3 c)
        {
            // Side is the cross product of edge u to w with u to p on the x-z plane; p is inside
            // when all three share a sign, either winding, and e lets points on an edge count.
            float Side(Vector3 u, Vector3 w) => (w.x - u.x) * (p.z - u.z) - (w.z - u.z) * (p.x - u.x);
            float ab = Side(a, b), bc = Side(b, c), ca = Side(c, a);
            const float e = 1e-4f;
            return (ab >= -e && bc >= -e && ca >= -e) || (ab <= e && bc <= e && ca <= e);
        }
    }
}
