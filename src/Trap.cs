/*
 * Area trap. It keeps a list of the Characters inside its trigger, and once InitTrap starts it,
 * every Character in the list takes the action's damage each second. The object destroys itself
 * after time seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Trap : MonoBehaviour
{
    private BoxCollider    m_boxCollider;        // collider contenu dans l'objet piege
    private Action         m_action;             // action infligee par le piege

    protected bool         destroyOnHit;
    protected float        time;
    public List<Character>      cibles;

    private void Start()
    {
        this.m_boxCollider = this.GetComponent<BoxCollider>();
        if(!m_boxCollider){ Debug.Log("Erreur : pas de box collider dans le trap"); }
        // The list is created in Start, so trigger callbacks and the damage loop rely on Start
        // having run.
        cibles = new List<Character>();
        
    }


    // Update is called once per frame
    void Update(){
    }

    public void InitTrap(Action act = null){
        this.m_action = act;
        StartCoroutine(setTrap());
    }

    public IEnumerator setTrap()
    {
        StartCoroutine(setDammageTrap());
        yield return new WaitForSeconds(time);
        Destroy(this.gameObject);
    }

    public IEnumerator setDammageTrap()
    {
        while (true)
        {
            Debug.Log("Debut des degats du trap");
            // Null entries are skipped. They come from colliders with no Character or from
            // characters already destroyed.
            foreach(Character cible in cibles){
                if (cible != null){
                    cible.getDammage(this.m_action.getDammage());
                }
            }
            // The first round of damage lands immediately, and later rounds follow every second.
            yield return new WaitForSeconds(1);
        }
        
    }

    public void setAction(Action act){
        this.m_action = act;
    }

    void OnTriggerEnter(Collider other){
        // One entry is added per entering collider, so a Character with several colliders can be
        // listed, and hit, several times. Remove takes out only one matching entry per exit.
        this.cibles.Add(other.gameObject.GetComponentInChildren<Character>());
        
    }

    void OnTriggerExit(Collider other){
        cibles.Remove(other.gameObject.GetComponentInChildren<Character>());
    }
}
