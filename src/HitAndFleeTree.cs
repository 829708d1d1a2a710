/*
 * Builds the hit-and-flee enemy's tree in Awake and hands it to HitAndFleeIA in Start, which ticks
 * it from then on. The sequence passes only while the player is in the area, fires the enemy's
 * ball and then steers directly away from the champion on the ground plane. The flee step returns
 * Continue while the player remains, so later ticks resume at that step, and succeeds once the
 * enemy is back on the lookout.
 */
using CleverCrow.Fluid.BTs.Trees;
using CleverCrow.Fluid.BTs.Tasks;
using UnityEngine;

public class HitAndFleeTree : MonoBehaviour
{
    public HitAndFleeIA IA;
    public Player playerInstance;
    [SerializeField] private BehaviorTree _tree;
    
    private bool cooldowned; 

    private void Awake()
    {
        playerInstance = Player.Instance;


        _tree = new BehaviorTreeBuilder(gameObject)
            .Sequence("Hit&Flee")
                .Condition("Is Player in Area", () =>
                {
                    Debug.Log("Is player in Area ? " + (!IA.isOnTheLookout()));
                    return !IA.isOnTheLookout();
                })
                .Do("Shoot Player", () =>
                {
                    Debug.Log("[ * ] I Shoot the Player");
                    if(!cooldowned)
                        hitPlayerFromDistance();
                    Debug.Log("[ * ] Player shoted");
                    return TaskStatus.Success;
                })
                .Do("Flee From Player", () =>
                {
                    // The lookout flag is checked again because HitAndFleeIA updates it each frame
                    // before ticking.
                    if (!IA.isOnTheLookout())
                    {
                        Vector3 direction = this.transform.position - playerInstance.champion.transform.position;
                        // Zeroing y keeps the flee horizontal. For example, the enemy at (4,1,0)
                        // and the champion at (0,0,0) give (4,0,0), normalized to (1,0,0).
                        direction.y = 0f;
                        IA.SetDirection(direction.normalized);
                        return TaskStatus.Continue;
                    }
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
        // Start runs after Awake, so IA receives the tree that is already built.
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

    public bool hitPlayerFromDistance() {
        return IA.LaunchArrowOnPlayer(playerInstance.getPosition()) ;
    }
    private void Update()
    {
    }
}
