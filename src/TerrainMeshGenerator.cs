/*
 * Builds the base marching-squares generator for a map and size, passing false.
 */
using UnityEngine;
using Random = System.Random;

public class TerrainMeshGenerator : MarchingSquaresMeshGenerator
{
    public TerrainMeshGenerator(Map map, Vector2 size) : base(map, size, false) { }
}
