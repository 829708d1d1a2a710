using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Proximity trigger of the dragon. It reacts to the player, health spheres and shelters by setting
/// flags and forcing a behaviour tree tick.
/// </summary>
public class CaCTrigger : MonoBehaviour
{
    private DragonIA dragon;

    public bool playerCaC = false;

    // Start is called before the first frame update
    void Start()
    {
        dragon = this.gameObject.GetComponentInParent<DragonIA>();
        if(!dragon){Debug.Log("[ERROR] : Impossible de trouver le script du dragon !");}
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other){

        // le joueur entre dans la sphere associee au CaC
        if(other.gameObject == dragon.player.gameObject){
            // Stops the approach and ticks the tree at once rather than waiting for the 3 s
            // interval.
            if(dragon.approachPlayer){
                dragon.SetDirection(Vector3.zero);
                dragon.approachPlayer = false;
                dragon.tree.tick();
            }
            playerCaC = true;
            dragon.IsNearPlayer = true;
            // After 3 s in range the dragon is told to back off.
            StartCoroutine(playerAreInCaC());
        }

        if(other.gameObject.GetComponent<DragonSphereHealth>()!= null){
            Debug.Log("Coeur ramasse");
            // Picking up a health sphere heals 50 and ends the search for health.
            dragon.Heal(50);
            dragon.goGetHealth = false;
            Destroy(other.gameObject);
            dragon.SetDirection(Vector3.zero);
            dragon.tree.tick();
        }

        if(other.gameObject.GetComponent<DragonAbri>()!= null){
            Debug.Log("A l'abri");
            dragon.goHide = false;
            dragon.SetDirection(Vector3.zero);
            dragon.tree.tick();
        }
    }

    void OnTriggerExit(Collider other){

        // le joueur sort de la sphere
        if(other.gameObject == dragon.player.gameObject){
            playerCaC = false;
            dragon.IsNearPlayer = false;
            // The approach resumes 5 s after the player leaves, unless the player has come back
            // meanwhile.
            StartCoroutine(setApproach());
            dragon.moveAwayPlayer = false;
        }
    }

    IEnumerator setApproach()
    {
        yield return new WaitForSeconds(5.0f);
        if(!playerCaC){
            dragon.approachPlayer = true;
        }
    }

    IEnumerator playerAreInCaC()
    {
        yield return new WaitForSeconds(3.0f);
        if(playerCaC){
            dragon.moveAwayPlayer = true;
        }
        dragon.tree.tick();
    }
}
