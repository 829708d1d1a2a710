/*
 * Flying projectile. InitProjectile stores the action and the target point and starts a coroutine
 * that moves the object each frame at m_speed units per second until it is within 0.5 of the
 * target or the collision flag is set, then destroys it after 0.25 s. While it flies, every object
 * tagged "Attackable" that it enters and that has a Character takes the action's damage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Projectile : MonoBehaviour
{
    private BoxCollider    m_boxCollider;   // collider contenu dans l'objet projectile
    private Rigidbody      m_rigidbody;     // rigidbody contenu dans l'objet projectile
    private Action         m_action;        // action infligee par le projectile
    private Vector3        m_destination;   // destination du projectile

    /// <summary>
    /// In units per second; MoveTowards is given m_speed × deltaTime each frame.
    /// </summary>
    private float          m_speed = 15;
    private bool           collision = false;

    private void Start()
    {
        this.m_boxCollider = this.GetComponent<BoxCollider>();
        if(!m_boxCollider){ Debug.Log("Erreur : pas de box collider dans le projectile"); }
        this.m_rigidbody = this.GetComponent<Rigidbody>();
        if(!m_rigidbody){ Debug.Log("Erreur : pas de rigidbody dans le projectile"); }
    }


    // Update is called once per frame
    void Update(){
    }

    public void InitProjectile(Action act, Vector3 dest){
        this.m_action = act;
        this.m_destination = dest;
        StartCoroutine(GoTO(false));
    }

    public IEnumerator GoTO(bool destroyOnHit)
    {
        Debug.Log("Start Coroutine");
        Debug.Log("Le projectile doit se rendre en : " + m_destination);
        // The 0.5 tolerance stops the flight at the 0.5 distance threshold, before the exact
        // target point is reached.
        while (Vector3.Distance(transform.position, m_destination) > 0.5f && !IsCollide())
        {
            // MoveTowards never passes the target, so the distance shrinks steadily toward 0.
            transform.position = Vector3.MoveTowards(transform.position, m_destination, m_speed * Time.deltaTime);
            yield return null;
        }
        // The object remains for 0.25 s after arriving before it is destroyed.
        Destroy(gameObject,0.25f);
    }

    void OnTriggerEnter(Collider other){
        // The projectile keeps flying after a hit, so each tagged Character it passes through is
        // damaged once each time it enters.
        if(other.gameObject.tag == "Attackable"){
            Character hit = other.gameObject.GetComponent<Character>();
            if(hit){
                Debug.Log("Touche");
                hit.getDammage(m_action.getDammage());
            }else{
                Debug.Log("vide");
            }
        }
    }

    private bool IsCollide(){
        return collision;
    }


    private float getSpeed(){ return m_speed; }
    private void setSpeed(float speed){ this.m_speed = speed; }
}
