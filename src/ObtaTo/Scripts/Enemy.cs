using System;
using UnityEngine;


namespace ObtaTo.Scripts
{
    public class Enemy : MonoBehaviour, Entity
    {
        /// <summary>
        /// State is a string matched against StateAI; an unknown value makes action do nothing.
        /// </summary>
        public string state = StateAI.FOLLOWING, initState;
        public float speed = 1f;
        public float fleeArea = 80f;
        public Transform startPosition;
        public GameObject target, item;
        public bool fleeing;
        public Vector3 fleeDirection;
        public float lastFleeDistance;
        PatrolPointManager enemyPPM;

        void Start()
        {
            enemyPPM = gameObject.GetComponent<PatrolPointManager>();
            // An empty initState keeps the FOLLOWING default without running onStateBegin.
            if(initState != "") {
                setState(initState);
            }
        }

        // Update is called once per frame
        void Update()
        {
            action();
        }
        //Method that gets called everytime the State changes to check if need to reset or initialize something
        void onStateBegin(String s)
        {
            if (s.Equals(StateAI.WAITING))
            {
                
            }
            else if (s.Equals(StateAI.PATROLING))
            {
                // Points are generated around the position held on entering PATROLING; every entry
                // adds another set.
                if (enemyPPM)
                {
                    enemyPPM.setupPoints();
                }
            }
            else if (s.Equals(StateAI.FOLLOWING))
            {
                
            }
            else if (s.Equals(StateAI.USING))
            {
                
            }
            else if (s.Equals(StateAI.ATTACKING))
            {
                
            }
            else if (s.Equals(StateAI.FLEEING))
            {
                
            }
        }
        //Method that manages each different behaviour
        public void action()
        {
            if (state.Equals(StateAI.WAITING))
            {
                wait();
            }
            else if (state.Equals(StateAI.PATROLING))
            {
                patrol();
            }
            else if (state.Equals(StateAI.FOLLOWING))
            {
                follow();
            }
            else if (state.Equals(StateAI.USING))
            {
                use();
            }
            else if (state.Equals(StateAI.ATTACKING))
            {
                attack();
            }
            else if (state.Equals(StateAI.FLEEING))
            {
                flee();
            }
        }

        //Method that gets called everytime the State changes to check if need to end some action
        void onStateEnd(String s)
        {
            if(s.Equals(StateAI.WAITING)) {
                
            } else if(s.Equals(StateAI.PATROLING)) {
                if (enemyPPM)
                {
                    // Leaving PATROLING stops PatrolPointManager from moving the enemy.
                    enemyPPM.running = false;
                }
            } else if(s.Equals(StateAI.FOLLOWING)) {
                
            } else if(s.Equals(StateAI.USING)) {
                
            } else if(s.Equals(StateAI.ATTACKING)) {
                
            } else if(s.Equals(StateAI.FLEEING)) {
                // Clearing this makes the next flee pick a fresh direction.
                fleeing = false;
            }
        }

        //Method that returns the current state
        public String getState() {
            return state;
        }
        //Method that sets the enemy to the specified state and used onStateBegin and onStateEnd
        public void setState(String s) {
            // Old state ends, new begins, then the field changes; setting the current state again
            // reruns both hooks.
            onStateEnd(state);
            onStateBegin(s);
            this.state = s;
        }
        
        //While in this State the enemy only waits
        public void wait() {
            Console.Out.Write("Waiting");
        }
        public void initPatrol() {
        }
        //While in this State the enemy walks along its patrol points
        public void patrol() {
            // Only starts PatrolPointManager; movement happens in its Update.
            if (enemyPPM && !enemyPPM.running)
            {
                enemyPPM.running = true;
            }
        }
        //While in this State the enemy moves towards its target until it is close enough, then it waits
        public void follow() {
            // Moves at most speed * deltaTime per frame, e.g. 1 * 0.02 = 0.02 units; within 1 unit
            // it switches to WAITING.
            float step = speed * Time.deltaTime;
            this.transform.position = Vector3.MoveTowards(transform.position, target.transform.position, step);
            if (Vector3.Distance(this.transform.position, target.transform.position) < 1)
            {
                setState(StateAI.WAITING);
            }
        }
        public void use() {
            throw new NotImplementedException();
        }
        public void attack() {
            throw new NotImplementedException();
        }
        //While on this State the enemy runs away from its target until he is far enough
        public void flee() {
            if (!fleeing)
            {
                // Picked once per flee from the way to the target: x and z are scaled by -1000000,
                // e.g. the target 5 along x and 3 along z gives (-5000000, y, -3000000), far on the
                // other side. If the target stands on the enemy, (-1000, 1000) is used first,
                // giving (1e9, -1e9).
                fleeDirection = target.transform.position - transform.position;
                if (fleeDirection.x == 0 && fleeDirection.z == 0)
                {
                    fleeDirection.x = -1000;
                    fleeDirection.z = 1000;
                }
                fleeDirection.x *= -1000000;
                fleeDirection.z *= -1000000;
                fleeing = true;
            }
            float step = speed * Time.deltaTime;
            this.transform.position = Vector3.MoveTowards(transform.position, fleeDirection, step);
            // Measured to the target's current position; beyond fleeArea, 80 by default, it
            // switches to WAITING.
            lastFleeDistance = Vector3.Distance(this.transform.position, target.transform.position);
            if (lastFleeDistance > fleeArea)
            {
                setState(StateAI.WAITING);
            }
        }
    }
    [System.Serializable]
    public class PatrolPoint {
        public Vector3 pp;
        public PatrolPoint(Vector3 v) {
            this.pp = v;
        }
        public bool isPatrolPointReached(Vector3 movingObject, float deadZone) {
            // Squared distances avoid a square root; deadZone 1 means within 1 unit.
            if((movingObject - pp).sqrMagnitude < deadZone*deadZone) return true;
            return false;
        }
        
    }
    /// <summary>
    /// Matched with Equals, so a misspelt state string matches no branch.
    /// </summary>
    public static class StateAI
    {
        public static String WAITING = "WAITING";
        public static String PATROLING = "PATROLING";
        public static String FOLLOWING = "FOLLOWING";
        public static String USING = "USING";
        public static String ATTACKING = "ATTACKING";
        public static String FLEEING = "FLEEING";
    }
}
