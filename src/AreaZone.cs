/*
 * Tracks whether a collider carrying a Player component is inside this trigger volume: entering
 * sets the flag, leaving clears it, and IsPlayerInArea reads it.
 */
using UnityEngine;

public class AreaZone : MonoBehaviour
{
    private bool playerInArea;
    void Awake()
    {
        playerInArea = false;
    }

    void OnTriggerEnter(Collider other)
    {
        
        // Colliders without a Player component leave the flag unchanged.
        if(other.gameObject.GetComponent<Player>() != null)
        {
            UnityEngine.Debug.Log("player enter in the area "); 
            playerInArea = true;
        }
    }


    void OnTriggerExit(Collider other)
    {
        
        if(other.gameObject.GetComponent<Player>() != null)
        {
            UnityEngine.Debug.Log("player exit the area");
            playerInArea = false;
        }
    }

    public bool IsPlayerInArea()
    {
        return playerInArea;
    }
}
