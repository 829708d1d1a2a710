/*
 * Patrols a GameObject through the points in pos using a behaviour tree. Update ticks the tree
 * once. That tick starts a move to the current point and advances the index. When the move
 * coroutine arrives, it ticks the tree again, so each arrival starts the next leg. The chase,
 * combat and healing sequences mostly hold fixed conditions and log-only actions.
 */
using System.Collections;
using System.Collections.Generic;
using CleverCrow.Fluid.BTs.Trees;
using CleverCrow.Fluid.BTs.Tasks;
using UnityEngine;

public class PatrolTree : MonoBehaviour
{
    public PatrolIA IA;
    [SerializeField]
    public Vector3[] pos = new Vector3[4];

    /// <summary>
    /// Index of the next patrol point; it is reset to 0 in Awake and wraps back to 0 after the last
    /// entry.
    /// </summary>
    public int m_current_pos;


    [SerializeField] private BehaviorTree _tree;

    private bool test = true;
    void Awake()
    {

        m_current_pos = 0;
        // No End separates the Sequence calls, so each later Sequence is nested inside the one
        // before, and the single End closes the outer one.
        _tree = new BehaviorTreeBuilder(gameObject)
            
            
            
            .Sequence("In patrol")
                // first condition for the Patrol Sequence see if we have to patrol
                .Condition("Am I patrolling ?", () => {
                    Debug.Log( IA.isInPatrol() ); 
                    return IA.isInPatrol();// si on patrouille
                })
                .Do("Continue patrolling", () => {
                    // on avance dans la patrouille
                    Debug.Log("I continue to patrol");
                    // Starts the move without waiting for it; pos must hold at least one point, or
                    // pos[0] is out of range.
                    StartCoroutine(goTO(pos[m_current_pos]));
                    m_current_pos++;
                    // With four points, after heading to index 3 the counter reaches 4, equals
                    // pos.Length and wraps to 0.
                    if(m_current_pos == pos.Length)
                    {
                        m_current_pos = 0;
                    }
                    return TaskStatus.Success;
                })
                
                
            .Sequence("Chase Player")
                .Condition("Am i chasing player ?", () => {
                    return true;
                })
                
                .Do("Chasing player", () => {
                    Debug.Log("I chase player");
                    return TaskStatus.Success;
                })

            .Sequence("Combat")
                .Condition("I am in combat", () => {
                    return true;
                })
                .Condition("Can i touch with basic attack ?", () => {
                    // This condition returns false, so the Combat sequence stops here and the
                    // nested Consommable sequence is not reached.
                    return false;
                })
                
                .Do("Launch basic attack", () => {
                    return TaskStatus.Success;
                }
            )

            .Sequence("Consommable")
                .Condition("Does i need healing ?", () => {
                    return false;
                })
                
                .Condition("Can I heal myself ?", () => {
                    return false;
                })
                .Do("Use heal", () => {
                    return TaskStatus.Success;
                }
            )
            .End()
            .Build();
        

    }

    

    private TaskStatus FailDummy()
    {
        Debug.Log("this will fail");
        return TaskStatus.Failure;
    }

    private TaskStatus DummyTask()
    {
        Debug.Log("dummy task");
        return TaskStatus.Success;
    }

    private bool IfCanAttack()
    {
        Debug.Log("Oui on passe bien ici ");
        return false;
    }

    IEnumerator goTO(Vector3 destination){
        destination.y = 0;
        // The input's y is dropped and the target height is fixed at 1.
        Vector3 dest = new Vector3(destination.x, 1, destination.z);
        Debug.Log("I go to :"+dest);
        while (Vector3.Distance(transform.position, dest) > 0.1)
        {
            // The step is 12 / 5 = 2.4 units per second, and the loop ends within 0.1 of the
            // target.
            transform.position = Vector3.MoveTowards(transform.position, dest, 12 * Time.deltaTime / 5);
            yield return null;
        }
        Debug.Log("arrivé a destination");
        // The tick on arrival is what chains each patrol leg to the next.
        _tree.Tick();
    }

    // Update is called once per frame
    void Update()
    {
        // The flag limits Update to the first tick; later ticks come only from goTO arriving.
        if(test)
        {
            _tree.Tick();
            test = false;
        }
    }

    
}
