/*
 * Ranged enemy that keeps its own DarknessBall, created from the assigned one in Awake and
 * destroyed with the enemy. Each frame it reads an AreaZoneIA trigger; once the player is inside,
 * onTheLookout is cleared and the tree handed over by HitAndFleeTree is ticked every frame.
 * LaunchArrowOnPlayer fires the ball through its Use call.
 */
using CleverCrow.Fluid.BTs.Trees;
using UnityEngine;
using Gameplay.Skills;

public class HitAndFleeIA : Entity {
    public int fleeSpeed;
    public DarknessBall dB;
    public bool onTheLookout = true;
    private bool hasHit;
    [SerializeField]
    public GameObject areaRange;
    

    private BehaviorTree _tree;

    private void Awake() {
        base.Awake();
        onTheLookout = true;
        // Replaces the assigned reference with a fresh instance so each enemy owns its ball, and
        // sets this enemy as the ball's source.
        dB = GameObject.Instantiate(dB);
        dB.SetSource(this);
    }

    public void setTree(BehaviorTree hit)
    {
        _tree = hit;
    }

    public int getFleeSpeed()
    {
        return fleeSpeed;
    }

    protected override void Update() {
        base.Update();
        // The flag clears when the player enters the area and comes back once the player has left
        // it; the tree ticks on every frame in between.
        if(onTheLookout && areaRange.GetComponent<AreaZoneIA>().IsPlayerInArea())
        {
            Debug.Log("ON THE LOUKOUT FALSE");
            onTheLookout = false;
            _tree.Tick();
        }
        else if(!onTheLookout)
        {
            onTheLookout = !areaRange.GetComponent<AreaZoneIA>().IsPlayerInArea();
            Debug.Log("ON THE LOOKOUT " + onTheLookout);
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

    public bool LaunchArrowOnPlayer(Vector3 target)
    {
        return dB.Use();
    }

    private void OnDestroy()
    {
        Destroy(dB.gameObject);
    }
}
