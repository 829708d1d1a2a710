/*
 * Builds and drives the dragon's behaviour tree. A top-level selector tries movement first, then
 * an attack picked at random among the dragon's skills, then item use. Movement branches start
 * coroutines that steer the DragonIA through SetDirection every frame until a flag on it changes;
 * each coroutine then calls tick, which stops any coroutine still running and evaluates the tree
 * again. The class has no Update, so the tree runs only when tick is called, by these coroutines
 * as they finish or from outside, as FarTrigger does.
 */
using System.Collections;
using System.Collections.Generic;
using CleverCrow.Fluid.BTs.Tasks;
using UnityEngine;

using CleverCrow.Fluid.BTs.Trees;

public class DragonTree : MonoBehaviour
{
    /// <summary>
    /// Owns the flags the conditions read (canMove, goHide, goGetHealth, approachPlayer,
    /// moveAwayPlayer, needDodge, IsNearPlayer, IsFarPlayer) and receives the direction the
    /// coroutines compute.
    /// </summary>
    public DragonIA dragon;
    public int m_current_pos;

    [SerializeField] private BehaviorTree _tree;


    /// <summary>
    /// Each IEnumerator holds the last coroutine of its kind that was started, and its bool is true
    /// while that coroutine runs; stopCoroutine needs both to stop it.
    /// </summary>
    public IEnumerator approach;
    public bool approach_run;
    public IEnumerator moveaway;
    public bool moveaway_run;
    public IEnumerator goGOrun;
    public bool go_run;
    public IEnumerator dodge;
    public bool dodge_run;

    /// <summary>
    /// Each chance field is the chance out of 100 given to its branch's RandomChance gate, and is
    /// read once when Awake builds the tree, so later changes have no effect.
    /// </summary>
    [SerializeField]
    public int griffe_luck;
    [SerializeField]
    public int flamme_luck;
    [SerializeField]
    public int explosion_luck;
    [SerializeField]
    public int abri_luck;
    [SerializeField]
    public int idle_luck;
    [SerializeField]
    public int dodge_luck;
    [SerializeField]
    public int move_away_luck;


    [SerializeField]
    public Vector3[] pos = new Vector3[4];



    private bool test = true;

    private void Awake()
    {
        m_current_pos = 0;

        // A Selector runs its children in order until one succeeds and a Sequence stops at its
        // first failing child, so Fighting Action is tried only when the whole Movement branch
        // fails.
        _tree = new BehaviorTreeBuilder(gameObject)
            .Selector("Dragon behavior")
                .Sequence("Movement") //Move
                    .Condition("Can Move", () => {
                        return canMove();
                    })
                    .Selector("Move to what ?") 
                        .Selector("Move from env")
                            .Sequence("Dodging")
                                .RandomChance(dodge_luck,100,0)
                                .Condition("Player attack me", () => {
                                    // Reached only after the dodge chance passes; the Dodge
                                    // coroutine clears needDodge when it ends.
                                    Debug.Log("Dodge : " + dragon.needDodge);
                                    return dragon.needDodge;
                                })
                                .SelectorRandom("Dodge")
                                    .Do("Left Dodge", () =>
                                    {
                                        Debug.Log("Left Dodge");
                                        // SelectorRandom picks left or right at random; each
                                        // target point is 3 units along x from the dragon at
                                        // height 0.
                                        Vector3 var = new Vector3(transform.position.x + 3, 0.0f, transform.position.z);
                                        // Stops whichever steering coroutine is active so the new
                                        // dodge is the only one setting the dragon's direction.
                                        stopCoroutine();
                                        dodge = Dodge(var);
                                        StartCoroutine(dodge);
                                        return TaskStatus.Success;
                                    })

                                    .Do("Right Dodge", () =>
                                    {
                                        Debug.Log("Right Dodge");
                                        Vector3 var = new Vector3(transform.position.x - 3, 0.0f, transform.position.z);
                                        stopCoroutine();
                                        dodge = Dodge(var);
                                        StartCoroutine(dodge);
                                        return TaskStatus.Success;
                                    })
                                .End()
                            .End()

                            .Sequence("Healing")
                                .Condition("Can i heal ?", () => canHeal())
                                .Do("Get Heal", ()=> getHealth())
                            .End()

                            .Sequence("Hidding")
                                .Condition("Can i hide ?", () => canHide())
                                .Do("Hide", () => Hidding())
                            .End()

                            .Sequence("regrouping")
                                .Condition("allies nearby ", () => false)
                                .Do("regrouping", () =>
                                {
                                    Debug.Log("Regrouping");
                                    return TaskStatus.Success;
                                })
                            .End()
                        .End()

                        .Selector("Move from player")
                            .Sequence("Approach")
                                .Condition("Approach him ? ", () => needToApproachPlayer())
                                .Do("Aproach Player", () =>
                                {
                                    // Re-reads the flag the condition just passed, so this fails
                                    // only if the flag changed in between.
                                    if (needToApproachPlayer()) { 
                                        approachPlayer();
                                        return TaskStatus.Success;
                                    }
                                    return TaskStatus.Failure;
                                })
                            .End()
                            .Sequence("Move away")
                                .RandomChance(move_away_luck, 100, 0)
                                .Condition("Move away from him ? ", () => needToMoveAwayPlayer())
                                .Do("Move Away From Player", () =>
                                {
                                    // Same double check as the approach branch.
                                    if (needToMoveAwayPlayer())
                                    {
                                        Debug.Log("Je m'éloigne du player");
                                        moveAwayPlayer(); 
                                        return TaskStatus.Success;
                                    }
                                    return TaskStatus.Failure;
                                })
                        .End()
                    .End()
                .End() 

            .End()

            .Sequence("Fighting Action")
                .Condition("Can Attack", () => canAttack())

                .SelectorRandom("Select attack")
                    .Sequence("Fireball")
                        .RandomChance(flamme_luck, 100, 0)
                        .Do("Launch FireBall", () => {
                            // SelectorRandom tries these five branches in random order until one
                            // succeeds. Each branch first passes its chance gate, then calls its
                            // skill method, which fails when the skill is not ready or, for
                            // fireball and claw, when the player is out of range.
                            return LaunchFireball();
                        })
                        
                    .End()

                    .Sequence("Explosion")
                        .RandomChance(explosion_luck, 100, 0)
                        .Do("Launch Explosion", () =>
                        {
                            return Explosion();
                        })
                    .End()

                    .Sequence("Abri")
                        .RandomChance(abri_luck, 100, 0)
                        .Do("Launch Abri", () =>
                        {
                            return CreateAbri();
                        })
                    .End()

                    .Sequence("Griffe")
                        .RandomChance(griffe_luck, 100, 0)
                        .Do("Launch Griffe", () =>
                        {
                            return Griffure();
                        })
                    .End()
                    .Sequence("Nothing")
                        .RandomChance(idle_luck, 100, 0)
                        .Do("Launch Nothing", () =>
                        {
                            // Idle branch: succeeding here ends the selector, so no skill is used
                            // on this tick.
                            return TaskStatus.Success;
                        })
                    .End()
                .End()
            .End()
            
            .Sequence("Other Action")
                .Condition("Not Stun", () => !isStun())

                .Sequence("Select action")
                    .Sequence("Use Item")
                        .Condition("Has item ?", () => hasItem())
                        .Do("Use item", () => { 
                            Debug.Log("use item");
                            return TaskStatus.Success; 
                        })
          .Build();


    }

    private bool isFighting() { 
        return true; 
    }

    /// <summary>
    /// These wrap flags owned by DragonIA; changing one there changes which branch the next tick
    /// takes.
    /// </summary>
    private bool canMove() {
        return dragon.canMove; 
    }
  
    private bool canHide() {
        return dragon.goHide; 
    }
    private bool canHeal() { 
        return dragon.goGetHealth;
    }

    /// <summary>
    /// True as soon as one ready skill has a range at least the 3D distance to the player. For
    /// example, a skill with range 10 and the player 8 units away qualifies, even if another skill
    /// is out of range.
    /// </summary>
    private bool canAttack() {
        foreach (Gameplay.Skills.Skill skill in dragon.l_skills) {
            if (skill.IsReady) {
                if(skill.range >= Vector3.Distance(gameObject.transform.position, dragon.player.transform.position))
                    return true;
            }
        }
        return false;
    }

    private bool isEnvironnementInviteMeToMove() {
        return false;
    }

    private bool isPlayerInviteMeToMove() { 
        Debug.Log("Misere de misere");
        return true;
    }

    private bool needToApproachPlayer() { 
        return dragon.approachPlayer; 
    }

    private bool needToMoveAwayPlayer() { 
        return dragon.moveAwayPlayer; 
    }

    private bool isStun() {
        return false;
    }

    private bool hasItem() { 
        return false; 
    }

    private bool hasAttack() { 
        return false; 
    }

    /// <summary>
    /// The enumerator is stored before it is started so stopCoroutine can later stop this exact
    /// coroutine.
    /// </summary>
    private void approachPlayer() { 
        approach = GoapproachPlayer();
        StartCoroutine(approach);
    }

    /// <summary>
    /// Like approachPlayer, this starts the coroutine without stopping the others first.
    /// </summary>
    private void moveAwayPlayer() { 
        moveaway = GoMoveAwayPlayer();
        StartCoroutine(moveaway);
    }


    /// Behavior

    private TaskStatus Hidding() { 

        // Looks the shelter up by object name each time, so it depends on an object called
        // "HidePlayer" being in the scene. With none left, the dragon stops looking for one.
        GameObject abri = GameObject.Find("HidePlayer");
        if (abri == null)
        {
            dragon.goHide = false;
            return TaskStatus.Failure;
        }
        goGOrun = GoToGameObject(abri);
        StartCoroutine(goGOrun);
        return TaskStatus.Success;
    }

    private TaskStatus getHealth() {
        // Unity names an instantiated prefab "HealthPrefab(Clone)"; with no such object left, the
        // heal flag is cleared so the Healing branch fails until something sets it again.
        GameObject health = GameObject.Find("HealthPrefab(Clone)");
        if (health == null)
        {
            dragon.goGetHealth = false;
            return TaskStatus.Failure;
        }
        goGOrun = GoToGameObject(health);
        StartCoroutine(goGOrun);
        return TaskStatus.Success;
    }


    /// Coroutining
    IEnumerator GoapproachPlayer()
    {
        // Reset here, so the loop runs until code elsewhere sets IsNearPlayer true again.
        dragon.IsNearPlayer = false;
        approach_run = true;
        Debug.Log("Go to the player");
        Vector3 var = new Vector3(dragon.player.gameObject.transform.position.x, 0, dragon.player.gameObject.transform.position.z);
        var.Normalize();

        yield return null;

        while (!dragon.IsNearPlayer)
        {
                // Direction from dragon to player, recomputed every frame so the dragon follows a
                // moving player; it includes the height difference.
                var = dragon.player.gameObject.transform.position - dragon.transform.position;
                var.Normalize();
                Debug.Log("Ici approach");
                dragon.SetDirection(var);
        
            yield return null;
        }
        // A zero direction halts the dragon before the tree picks its next action.
        dragon.SetDirection(Vector3.zero);
        // Arriving at the player re-ticks the tree, which picks the next action; the flag is
        // cleared first, so an approach started by that tick keeps its own.
        approach_run = false;
        tick();
    }

    IEnumerator GoMoveAwayPlayer()
    {
        moveaway_run = true;
        Vector3 var = new Vector3(dragon.player.transform.position.x, 1, dragon.player.transform.position.z);
        var.Normalize();
        // Runs until IsFarPlayer is set, which FarTrigger does when the player leaves its trigger;
        // the direction is player-to-dragon, so the dragon heads straight away.
        while (!dragon.IsFarPlayer)
        {
            var = dragon.transform.position - dragon.player.transform.position;
            var.Normalize();
            dragon.SetDirection(var);
            yield return null;
        }
        dragon.SetDirection(Vector3.zero);
        // Same clear-then-tick order as in GoapproachPlayer.
        moveaway_run = false;
        tick();
    }

    IEnumerator GoToGameObject(GameObject destination)
    {
        // Hidding() and getHealth() keep this coroutine in goGOrun, so stopCoroutine() can stop it.
        go_run = true;
         
        Vector3 var = destination.transform.position;
        var.Normalize();
        // Keeps moving while either the hide flag or the heal flag is set; these are cleared
        // elsewhere. A destination gone on the way ends the move, and the tick looks again.
        while (destination != null && (dragon.goHide || dragon.goGetHealth))
        {
            // Recomputed every frame, so the dragon follows a pickup or shelter that moves.
            var = destination.transform.position - dragon.transform.position;
            var.Normalize();
            Debug.Log("Aie");
            dragon.SetDirection(var);
            yield return null;
        }
        dragon.SetDirection(Vector3.zero);
        // Cleared before tick for the same reason as approach_run.
        go_run = false;
        tick();
    }


    /// Skill

    IEnumerator Dodge(Vector3 destination)
    {
        dodge_run = true;
        
        Debug.Log("Dodge vers : " + destination);
        // Points from the destination toward the dragon, so the dragon moves away from the given
        // point. For example, with the dragon at the origin and the destination at x=3, this gives
        // (-1,0,0).
        Vector3 var = dragon.transform.position - destination;
        var.Normalize();
        dragon.SetDirection(var);

        // The dodge lasts half a second of movement whatever distance that covers.
        yield return new WaitForSeconds(0.5f);
        Debug.Log(Vector3.Distance(destination, this.transform.position));
        Debug.Log("Stop dodge");
        dragon.needDodge = false;
        dragon.SetDirection(Vector3.zero);
        dragon.needDodge = false;
        Debug.Log("Distance du player : " + Vector3.Distance(this.transform.position, dragon.player.transform.position));
        // The tick's stopCoroutine also stops this coroutine and clears dodge_run, which this
        // method never sets back itself.
        tick();
    }

    /// <summary>
    /// Failing here without firing lets SelectorRandom move on to another attack branch.
    /// </summary>
    private TaskStatus LaunchFireball() {
        if (!dragon.Flamme.IsReady)
            return TaskStatus.Failure;

        if(Vector3.Distance(dragon.transform.position,dragon.player.transform.position) > dragon.Flamme.range)
            return TaskStatus.Failure;

        Debug.Log("Launch fireball");

        dragon.Flamme.UseIA(dragon.player.transform.position);

        return TaskStatus.Success; 
    }

    /// <summary>
    /// No range check: whenever the skill is ready, it is used with the dragon's own position,
    /// around which Abri spawns its pickups.
    /// </summary>
    private TaskStatus CreateAbri() {

        if (!dragon.Abri.IsReady)
            return TaskStatus.Failure;

        Debug.Log("Launch Abri");

        dragon.Abri.UseIA(transform.position);

        return TaskStatus.Success;
    }

    private TaskStatus Griffure() {
        if (!dragon.Griffe.IsReady)
            return TaskStatus.Failure;

        if (Vector3.Distance(dragon.transform.position,dragon.player.transform.position) > dragon.Griffe.range)
            return TaskStatus.Failure;


        Debug.Log("Griffure");
        
        // Passes the player's Champion component rather than a position.
        dragon.Griffe.UseIA(dragon.player.GetComponent<Champion>());

        return TaskStatus.Success;
    }

    /// <summary>
    /// Unlike the fireball and claw, no range check; the player's position is the target.
    /// </summary>
    private TaskStatus Explosion() {
        if (!dragon.Explosion.IsReady)
            return TaskStatus.Failure;

        Debug.Log("Explosion");

        dragon.Explosion.UseIA(dragon.player.transform.position);

        return TaskStatus.Success;
    }

    /// <summary>
    /// Every steering coroutine is stopped before the tree is evaluated, but a stopped coroutine
    /// does not zero the direction, so the dragon keeps its last heading until the chosen branch
    /// sets a new one.
    /// </summary>
    public void tick() {
        stopCoroutine();
        _tree.Tick();
    }


    /// <summary>
    /// A coroutine is stopped only if its run flag is set and its handle exists. The flag is
    /// cleared here because a stopped coroutine never reaches its own closing lines, including its
    /// SetDirection(Vector3.zero) and tick.
    /// </summary>
    public void stopCoroutine() { 
        if (approach_run && approach != null) 
        {
            StopCoroutine(approach);
            approach_run = false;
        }

        if (moveaway_run && moveaway != null)
        {
            StopCoroutine(moveaway);
            moveaway_run = false;
        }

        if (go_run && goGOrun != null)
        {
            StopCoroutine(goGOrun);
            go_run = false;
        }

        if (dodge_run && dodge != null)
        {
            StopCoroutine(dodge);
            dodge_run = false;
        }
    }
   
}
