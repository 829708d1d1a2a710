using CleverCrow.Fluid.BTs.Trees;
using CleverCrow.Fluid.BTs.Tasks;
using UnityEngine;


/// <summary>
/// Builds the hit-and-flee tree and hands it to LaseratorIA, which ticks it while the player is in
/// range and each time it goes back on the lookout.
/// </summary>
public class LaseratorTree : MonoBehaviour
{

    public LaseratorIA IA;

    [SerializeField] 
    public Player playerInstance;
   

    [SerializeField] private BehaviorTree _tree;

    private bool test = true;
    void Awake()
    {

        _tree = new BehaviorTreeBuilder(gameObject)

            .Sequence("Hit&Flee")
            .Condition("Is Player in Area", () => {
                Debug.Log("Is player in Area ? " + (!IA.isOnTheLookout()));
                return (!IA.isOnTheLookout());
            })
            .Do("Shoot Player", () => {
                Debug.Log("[ * ] I Shoot the Player");
                hitPlayerFromDistance();
                Debug.Log("[ * ] Player shoted");
                return TaskStatus.Success;
            })
            
            .Do("Flee From Player", () => {

                // si on est pas on the loukout
                if (!IA.isOnTheLookout())
                {

                    // on fui
                    Vector3 dif = transform.position - playerInstance.getPosition();
                    transform.Translate( dif.normalized * IA.getFleeSpeed() * Time.deltaTime );

                    return TaskStatus.Continue;
                }
                // Failure ends the sequence once the enemy is back on the lookout.
                return TaskStatus.Failure;
            })
            
            .End()
            .Build();

        _tree.Tick();
        

    }

    
    void Start()
    {
        // Start runs before any Update, so LaseratorIA has the tree before its Update can tick it.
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

    /// <summary>
    /// Returns whatever LaunchArrowOnPlayer returns, which is always true.
    /// </summary>
    public bool hitPlayerFromDistance()
    {

        return IA.LaunchArrowOnPlayer(playerInstance.getPosition());
    }

    

    // Update is called once per frame
    void Update()
    {
    }
}
