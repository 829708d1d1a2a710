/*
 * Trigger volume that records whether a Champion is inside it, set on enter and cleared on exit,
 * and reports that flag to the hit-and-flee and kamikaze enemies through IsPlayerInArea.
 */
using UnityEngine;

public class AreaZoneIA : MonoBehaviour
{
    private bool playerInArea;
    void Awake()
    {
        playerInArea = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.GetComponent<Champion>() != null)
        {
            Debug.Log("player enter in the area ");
            playerInArea = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.GetComponent<Champion>() != null)
        {
            Debug.Log("player exit the area");
            playerInArea = false;
        }
    }

    public bool IsPlayerInArea() {
        return playerInArea;
    }
}
