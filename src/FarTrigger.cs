/*
 * Trigger around the dragon that sets DragonIA's flags and re-ticks its tree. The player entering
 * clears IsFarPlayer and cancels a pending approach, while a health pickup or shelter entering
 * sets goGetHealth or goHide. The player leaving sets IsFarPlayer, clears moveAwayPlayer and stops
 * the dragon; if the player is still outside three seconds later, approachPlayer is set and the
 * tree ticked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FarTrigger : MonoBehaviour
{
    DragonIA dragon;
    public bool dragonDistance;
    private Coroutine stayDistance;
    // Start is called before the first frame update
    void Start()
    {
        // Looked up on the parents, so this trigger sits on the dragon or one of its children.
        dragon = gameObject.GetComponentInParent<DragonIA>();

        if (!dragon) { 
            Debug.Log("[ERROR] : Impossible de trouver le script du dragon !");
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == dragon.player.gameObject)
        {
            dragonDistance = false;
            dragon.IsFarPlayer = false;
            if (stayDistance != null)
                StopCoroutine(stayDistance);
        }
        if (other.gameObject.GetComponent<DragonSphereHealth>() != null) {
            Debug.Log("Mdr un coeur");
            dragon.goGetHealth = true;
            dragon.tree.tick();
        }

        // A shelter counts only if the object entering carries a DragonAbri component.
        if(other.gameObject.GetComponent<DragonAbri>()!= null)
        {
            dragon.goHide = true;
            dragon.tree.tick();
        }


    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == dragon.player.gameObject)
        {
            dragonDistance = true;
            dragon.IsFarPlayer = true;//Le joueur n'est plus proche
            dragon.moveAwayPlayer = false;
            dragon.SetDirection(Vector3.zero);

            stayDistance = StartCoroutine(dragonStayDistance()); //Attendre que le joueur soit vrm trop loin pour se rapprocher

        }

        
    }

    IEnumerator dragonStayDistance() { 
        yield return new WaitForSeconds(3);

        // dragonDistance is cleared when the player comes back, so a return within the three
        // seconds cancels the approach even if the coroutine was not stopped.
        if (dragonDistance == true)
        {
            dragon.approachPlayer = true;
            dragon.tree.tick();
        }
        
    }

}
