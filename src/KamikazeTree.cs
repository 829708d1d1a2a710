/*
 * Builds the kamikaze's tree in Awake and hands it to KamikazeIA in Start. While the player is
 * inside the outer area, the single action steers the enemy straight toward the champion on the
 * ground plane and returns Continue, so each tick resumes it; once the enemy is back on the
 * lookout, it stops and succeeds. Despite the Flee label, the direction is negated, so the enemy
 * closes in until its inner trigger sets off the explosion.
 */
using CleverCrow.Fluid.BTs.Trees;
using CleverCrow.Fluid.BTs.Tasks;
using UnityEngine;

public class KamikazeTree : MonoBehaviour
{
    public KamikazeIA IA;
    public Player playerInstance;
    [SerializeField] private BehaviorTree _tree;
       
    private bool cooldowned; 

    private void Awake()
    {
        playerInstance = Player.Instance;
        _tree = new BehaviorTreeBuilder(gameObject)
            .Sequence("Kamikaze")
                .Condition("Is Player in Area", () =>
                {
                    Debug.Log("Is player in Area ? " + (!IA.isOnTheLookout()));
                    return !IA.isOnTheLookout();
                })
                   
                .Do("Flee From Player", () =>
                {
                    if (!IA.isOnTheLookout())
                    {
                        Vector3 direction = this.transform.position - playerInstance.champion.transform.position;
                        direction.y = 0f;
                        // Negating this object's offset from the champion gives the way to the
                        // champion. For example, the enemy at (0,0,5) and the champion at the
                        // origin give (0,0,-1).
                        IA.SetDirection(-direction.normalized);
                        // Looks toward the player, the way it moves.
                        IA.transform.LookAt(transform.position - direction);
                        return TaskStatus.Continue;
                    }
                    // The player has left the outer area, so the enemy halts where it is.
                    IA.SetDirection(Vector3.zero);
                    return TaskStatus.Success;
                })
            .End()
            .Build();
        _tree.Tick();
    }

    // Start is called before the first frame update
    void Start()
    {
        IA.setTree(_tree);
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

    
    private void Update()
    {
        
    }
}
