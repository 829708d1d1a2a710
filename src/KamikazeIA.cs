/*
 * Suicide enemy driven by two AreaZoneIA triggers. The outer one toggles onTheLookout and ticks
 * the tree from KamikazeTree. The inner one, once the player enters it, sets readyToExplode and
 * passes the enemy's full health to its own TakeDamage. Die is overridden to emit the death event,
 * run the explosion and emit destroy; the player is damaged directly only when readyToExplode is
 * set, so a kill by other means explodes without that hit.
 */
using CleverCrow.Fluid.BTs.Trees;
using UnityEngine;
using Gameplay.Skills;

public class KamikazeIA : Entity{
    public bool readyToExplode = false;
    public bool onTheLookout = true;
    private ExplosionBoum explosion;
    
    [SerializeField]
    public GameObject areaRange;
    [SerializeField]
    public GameObject areaRangeKamikaze;

    private BehaviorTree _tree;

    private void Awake() {
        base.Awake();
        onTheLookout = true;
        readyToExplode = false;
        // The explosion skill is taken from a child object; its source is set here and again just
        // before use.
        explosion = GetComponentInChildren<ExplosionBoum>();
        explosion.SetSource(this);
    }

    public void setTree(BehaviorTree hit)
    {
        _tree = hit;
    }
    protected override void Update(){
        base.Update();
        if(onTheLookout && areaRange.GetComponent<AreaZoneIA>().IsPlayerInArea()){
            Debug.Log("ON THE LOUKOUT FALSE");
            onTheLookout = false;
            // The tree arrives through setTree from KamikazeTree's Start, so it can still be null
            // on early frames; ticks are skipped until then.
            if (_tree != null){
                _tree.Tick();
            }
        }
        else if(!onTheLookout){
            // Back on the lookout only once the player has left the area.
            onTheLookout = !areaRange.GetComponent<AreaZoneIA>().IsPlayerInArea();
            Debug.Log("ON THE LOOKOUT " + onTheLookout);
            if (_tree != null){
                _tree.Tick();
            }
        }

        
            
        // The flag is set before the damage call so any death that follows sees it in
        // ExplodePlayerMother, and it also keeps this from firing again on later frames.
        if (!readyToExplode&& areaRangeKamikaze.GetComponent<AreaZoneIA>().IsPlayerInArea())
        {
            Debug.Log("READY TO EXPLODE");
            readyToExplode = true;
            TakeDamage(health.Value, this, true);
        }
    }

    public bool isOnTheLookout()
    {
        return onTheLookout;
    }

    protected override void Die(Entity source)
    {
       EmitDeath();       
       ExplodePlayerMother();
       EmitDestroy();
    }

    public void ExplodePlayerMother()
    {
        if (readyToExplode)
        {
            Player.Instance.champion.TakeDamage(damage.Value, this, false);
        }
        explosion.SetSource(this);
        explosion.Use();
        // Destroying the enemy runs OnDestroy, which also removes the explosion object.
        Destroy(this.gameObject);

    }

    private void OnDestroy()
    {
        Destroy(explosion.gameObject);
    }
}
