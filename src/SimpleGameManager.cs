/*
 * Moves the player to the map generator's base spawn position in Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SimpleGameManager : MonoBehaviour
{
    public GameObject player;

    public MapGenerator mapGenerator;

    void Awake()
    {
        player.transform.position = mapGenerator.baseSpawn.position;
    }
}
