using System.Collections.Generic;
using UnityEngine;
using ObtaTo.Scripts;

// Every enemy has this component to manage its patrol points
public class PatrolPointManager : MonoBehaviour
{
    public List<PatrolPoint> patrolPoints;
    PatrolPoint currentPatrolPoint;
    int currentPatrolPointIndex;
    public Transform managerTransform;
    bool empty;
    public float patrolRange;
    /// <summary>
    /// setupPoints calls Random.Range(minPatrolRange, maxPatrolRange), so with these defaults the
    /// radius falls between 25 and 60.
    /// </summary>
    public float maxPatrolRange = 25f, minPatrolRange = 60f;
    public int nPatrolPoints = 6;
    public float turnSpeed = 5f, deadZone = 1f, moveSpeed;
    public bool running;
    private void Awake()
    {
        empty = true;
        running = false;
        managerTransform = transform;
        // Points set in the inspector are usable at once; otherwise setupPoints supplies them
        // later.
        if(patrolPoints.Count > 0) {
            currentPatrolPoint = patrolPoints[0];
            currentPatrolPointIndex = 0;
            empty = false;
        }
        // Requires an Enemy on the same object; its speed is copied once here.
        moveSpeed = GetComponent<Enemy>().speed;
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
        if(running) {
            // Turns part of the way toward the point each frame, e.g. 5 * 0.02 = 0.1 of the
            // remaining turn, then steps along its facing; needs a current point while running.
            managerTransform.rotation = Quaternion.Lerp(managerTransform.rotation, Quaternion.LookRotation(currentPatrolPoint.pp - managerTransform.position), Time.deltaTime * turnSpeed);
            managerTransform.Translate(moveSpeed * Time.deltaTime * Vector3.forward);
            if(currentPatrolPoint.isPatrolPointReached(managerTransform.position, deadZone)) {  
                NextWaypoint();
            }
        }
    }
    /// <summary>
    /// Index cycles 0..Count-1 and back to 0, so the route loops.
    /// </summary>
    void NextWaypoint()
    {
        currentPatrolPointIndex++;
        if (currentPatrolPointIndex > patrolPoints.Count - 1)
        {
            currentPatrolPointIndex = 0;
        }
        currentPatrolPoint = patrolPoints[currentPatrolPointIndex];
    }
    /// <summary>
    /// Appends nPatrolPoints points at height 2 on a circle of radius patrolRange around the
    /// current position; existing points stay, so each call lengthens the route.
    /// </summary>
    public void setupPoints()
    {
        patrolRange = Random.Range(minPatrolRange, maxPatrolRange);
        //if the enemy's position is changed, the way points will change accordingly
        Vector2 d;
        float angle = 0f;
        float dist = 45f;
        for(int i = 0; i < nPatrolPoints; i++) {
            // The angle is in degrees, turned into radians for Sin and Cos; angle 0 gives (x, 2, z +
            // range). With 6 points the angle stops at 225, so the reset at 360 is not reached.
            d = new Vector2((float)System.Math.Sin(angle * Mathf.Deg2Rad) * patrolRange + transform.position.x, (float)System.Math.Cos(angle * Mathf.Deg2Rad) * patrolRange + transform.position.z);
            patrolPoints.Add(new PatrolPoint(new Vector3(d.x, 2f, d.y)));
            angle += dist;
            if(angle >= 360) {
                angle = 0f;
                dist += dist/2;
            }
        }
        if(patrolPoints.Count > 0) {
            currentPatrolPoint = patrolPoints[0];
            currentPatrolPointIndex = 0;
            empty = false;
        }
    }
    void OnDrawGizmosSelected()
    {
        for (int i = 0; i < patrolPoints.Count; i++)
        {
            if(i == 0) {
                Gizmos.color = new Color(0, 0.4f, 0);
            }
            else {
                Gizmos.color = new Color(0.6f, 1f, 0.6f);
            }
            Gizmos.DrawCube(patrolPoints[i].pp, (Vector3.one + new Vector3(-0.7f, 0, -0.7f))); //Draw the square
            if (patrolPoints.Count > 1)
            {
                Gizmos.color = new Color(0, 0, 1);
                if (i == 0) //draw blue line from square 0 to next square
                {
                    Gizmos.DrawLine(patrolPoints[0].pp, patrolPoints[1].pp);
                }
                else if (i == patrolPoints.Count - 1)//Draw blue line from last square & grey line to square 0
                {
                    Gizmos.DrawLine(patrolPoints[i - 1].pp, patrolPoints[i].pp);
                    Gizmos.color = new Color(0.5f, 0.5f, 0.5f);
                    Gizmos.DrawLine(patrolPoints[patrolPoints.Count - 1].pp, patrolPoints[0].pp); //line from lastsquare to square 0
                }
                else //draw all blue lines from cube i to i'
                {
                    Gizmos.color = new Color(0, 0, 1);
                    Gizmos.DrawLine(patrolPoints[i - 1].pp, patrolPoints[i].pp);
                }
            }
        }
    }
}
