/*
 * Drives an AI Character toward the GameObject named Player. Within range of its first action, it
 * deals that action's damage when the action is ready, starts its cooldown and plays the attack
 * animation; otherwise it idles. Out of range, it walks toward the target. The IsMoving and IsIdle
 * animator flags are set to match each branch.
 */
using UnityEngine;

public class TrackPlayer : MonoBehaviour
{

    private Character IAplayer;
    private Character cible;


    // Start is called before the first frame update
    void Start()
    {
        IAplayer = GetComponent<Character>();
        if (!IAplayer)
        {
            Debug.Log("Pas de personnage reli� a l'ia");
        }
        cible = GameObject.Find("Player").GetComponent<Character>();
        if(!cible){
            Debug.Log("Impossible de trouver la cible");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Update does nothing while no target Character was found.
        if (cible == null)
        {
            return;
        }
        // Range, readiness and damage all come from action index 0.
        if (Vector3.Distance(transform.position, cible.transform.position) <= IAplayer.getAction(0).getRange())
        {
            if (IAplayer.getAction(0).getReady())
            {
                cible.getDammage(IAplayer.getAction(0).getDammage());
                StartCoroutine(IAplayer.CoolDownAction(IAplayer.getAction(0)));
                IAplayer.getAnimator().SetTrigger("Auto");
                IAplayer.getAnimator().Play("Auto");
                IAplayer.getAnimator().SetBool("IsMoving", false );
                IAplayer.getAnimator().SetBool("IsIdle", false );
            }
            else
            {
                IAplayer.getAnimator().SetBool("IsIdle", true );
                IAplayer.getAnimator().SetBool("IsMoving", false );
            }
        }else{
            // Moves at getSpeed() / 5 units per second; for example, a speed of 10 moves 2 units
            // per second.
            transform.position = Vector3.MoveTowards(transform.position, cible.transform.position, IAplayer.getSpeed() * Time.deltaTime / 5);
            IAplayer.getAnimator().SetBool("IsMoving", true);
            IAplayer.getAnimator().SetBool("IsIdle", false);
        }
    }


}
