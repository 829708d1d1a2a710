/*
 * A monster that chases the player's champion and uses its charge skill once within range. Update
 * steers every frame, either toward the next waypoint of a path or straight at the champion. A
 * coroutine that runs once a second picks the mode: it tests the straight line with
 * Helper.IsWayFree and asks LevelManager's pathfinding for a path when that line is blocked. The
 * coroutine writes path and isFollowingPath, and Update consumes waypoints from path. Start must
 * run first so that charge is cloned and the coroutine is started.
 */
using System.Collections;
using System.Collections.Generic;
using DefaultNamespace;
using Gameplay.Skills.Ranges;
using UnityEngine;

public class BasicMonster : Entity
{
    public Gameplay.Skills.Skill charge;

    public float pathfindingThreshold;

    private List<Vector3> path;
    private bool isFollowingPath;

    private Coroutine updateCoroutine;
    
    protected override void Start()
    {
        base.Start();

        // Replaces the assigned skill with a clone owned by this monster, and binds the clone to
        // it as source; OnDestroy destroys this clone.
        charge = Instantiate(charge);
        charge.SetSource(this);

        // If Start runs again, the old loop is stopped so two coroutines never write the same path
        // state.
        if (updateCoroutine != null)
        {
            StopCoroutine(updateCoroutine);
        }

        updateCoroutine = StartCoroutine(UpdatePathState());
    }

    protected override void Update()
    {
        base.Update();

        if (Player.Instance == null)
            return;
        Champion champion = Player.Instance.champion;
        if (champion == null)
            return;

        if (isFollowingPath)
        {
            // A waypoint counts as reached within 0.4 units and is dropped; once the last one
            // goes, the monster heads straight at the champion.
            if (Vector3.Distance(path[0], transform.position) <= 0.4)
            {
                path.RemoveAt(0);

                if (path.Count == 0)
                {
                    isFollowingPath = false;
                    
                    GoTo(champion.transform.position);

                    return;
                }
            }
            
            GoTo(path[0]);
        }
        else
        {
            // Inside charge range the monster stops moving and fires charge whenever IsReady
            // allows, so it waits in place during cooldown.
            if (Vector3.Distance(transform.position, champion.transform.position) <= charge.range)
            {
                SetDirection(Vector3.zero);

                if (charge.IsReady)
                {
                    charge.Use();
                }
            }
            else
            {
                GoTo(champion.transform.position);
            }
        }
    }

    private void GoTo(Vector3 position)
    {
        Vector3 direction = position - transform.position;
        // Zeroing y keeps movement and facing on the ground plane; after normalizing, LookAt aims
        // at a point one unit ahead.
        direction.y = 0;
        direction.Normalize();
        SetDirection(direction);
        transform.LookAt(direction + transform.position);
    }

    private IEnumerator UpdatePathState()
    {
        while (true)
        {
            // The wait comes first, so the first path check happens one second after Start, and
            // FindPath is called at most once a second per monster.
            yield return new WaitForSeconds(1);

            if (Player.Instance == null || Player.Instance.champion == null)
                continue;

            Vector3 pos = transform.position;
            Vector3 playerPos = Player.Instance.champion.transform.position;

            if (isFollowingPath)
            {
                // With one waypoint left and a clear line to the champion, path mode ends and
                // Update chases directly.
                if (path.Count == 1 && Helper.Instance.IsWayFree(pos, playerPos))
                {
                    isFollowingPath = false;
                    
                    continue;
                }

                Vector3 lastPos = path[path.Count - 1];
                // The path is rebuilt only when the champion has moved away from its end: with a
                // threshold of 3, a champion 5 units from the last waypoint triggers FindPath.
                if (Vector3.Distance(playerPos, lastPos) > pathfindingThreshold)
                {
                    Debug.Log("Recalc path");
                    path = LevelManager.Instance.pathfinding.FindPath(pos, playerPos, true);
                }
            }
            else
            {
                if (!Helper.Instance.IsWayFree(pos, playerPos))
                {
                    path = LevelManager.Instance.pathfinding.FindPath(pos, playerPos);
                    isFollowingPath = true;
                }
            }
        }
    }

    private void OnDestroy()
    {
        Destroy(charge.gameObject);
    }
}
