/*
 * Exposes a patrol flag that is only ever set to true. Update just logs each frame while the
 * linked AreaZone reports the player inside.
 */
using UnityEngine;

public class PatrolIA : MonoBehaviour
{
  
    [SerializeField]
    public GameObject areaRange;
    private bool inPatrol = true;
    
    void Awake() 
    {
        inPatrol = true;    
    }
    // Update is called once per frame
    void Update()
    {
        if( areaRange.GetComponent<AreaZone>().IsPlayerInArea() ){
            Debug.Log("passage en mode combat");
        }
    }

    public bool isInPatrol()
    {
        return inPatrol;
    }
}
