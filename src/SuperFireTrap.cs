/*
 * Trap subtype that sets time to 5 and starts setTrap during Awake.
 */
using UnityEngine;

public class SuperFireTrap : Trap
{
    void Awake()
    {
        time = 5.0f;
        StartCoroutine(setTrap());
        
    }

}
