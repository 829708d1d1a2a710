using System;
using UnityEngine;

/// <summary>
/// Ranged enemy: while the player is in areaRange it ticks the hit-and-flee tree, and it spawns
/// fireball projectiles on request.
/// </summary>
public class LaseratorIA : MonoBehaviour
{
    [SerializeField]
    public GameObject areaRange;
    public int fleeSpeed;

    public bool onTheLookout = true;
    
    // fireball == arrows
    private Action fireAction;

    private CleverCrow.Fluid.BTs.Trees.BehaviorTree _tree;

    private bool hasHit;



    void Awake()
    {
        onTheLookout = true;
        // One Action instance is built here and passed to every projectile launched from
        // LaunchArrowOnPlayer.
        fireAction = new Action("Fireball", 15, 15f, 3, 5f, Action.TypeOfAction.Projectile);
    }

    public void setTree(CleverCrow.Fluid.BTs.Trees.BehaviorTree hit)
    {
        _tree = hit;
    }

    public int getFleeSpeed()
    {
        return fleeSpeed;
    }

    // Update is called once per frame
    void Update()
    {

        if(onTheLookout && areaRange.GetComponent<AreaZone>().IsPlayerInArea())
        {
            UnityEngine.Debug.Log("ON THE LOUKOUT FALSE");
            // Cleared before Tick so the tree's "Is Player in Area" condition, which reads
            // !isOnTheLookout(), passes during this tick.
            onTheLookout = false;

            _tree.Tick();

        } else if( !onTheLookout ) {
            // Back on the lookout only once the player has left the area; until then the tree
            // ticks on every frame.
            onTheLookout = !areaRange.GetComponent<AreaZone>().IsPlayerInArea();
            UnityEngine.Debug.Log("ON THE LOOKOUT " + onTheLookout);
            _tree.Tick();
        }

         
        
    }

    public bool hasHeHit()
    {
        return hasHit;
    }

    public bool isOnTheLookout()
    {
        return onTheLookout;
    }


    /// <summary>
    /// Spawns a fireball at this enemy's x/z at height 0.5 and aims it at the target flattened to
    /// the same height. Always returns true.
    /// </summary>
    public bool LaunchArrowOnPlayer(Vector3 target)
    {
        
        // truc bizarre sinon le projectile se crée au sol pour return null 
        Vector3 framePos = new Vector3(target.x, 0.5f, target.z);

        Debug.Log(" Enemy Projectile Launched");
        var proj = Instantiate(Resources.Load("Pelrozo/Actions/Fireball/Prefabs/Fireball")) as GameObject;
        Debug.Log("Projo : " + proj);

        proj.transform.position = new Vector3(transform.position.x, 0.5f, transform.position.z);
        proj.GetComponent<Projectile>().InitProjectile(fireAction, framePos);


        return true;


    }

}
