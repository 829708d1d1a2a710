/*
 * AI body of the dragon, built on Entity. Start copies the skill assets so this dragon works on
 * its own instances with itself as source, then takes the player's champion and ticks the
 * behaviour tree immediately and then every 3 s. Trigger scripts set the public flags (approach,
 * dodge, hide, health) and tick the tree. Each frame Update turns to face the player and picks
 * dodge_speed or the base speed depending on needDodge.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Gameplay;
using Gameplay.Skills.Projectiles;

public class DragonIA : Entity
{
    [SerializeField]
    public bool approachPlayer = false;
    [SerializeField]
    public bool moveAwayPlayer = false;
    [SerializeField]
    public bool regroupeWithAllies = false;
    [SerializeField]
    public bool hide = false;
    [SerializeField]
    public bool canAttack = false;
    [SerializeField]
    public bool canMove = true;


    [SerializeField]
    public Gameplay.Skills.Skill Griffe;

    [SerializeField]
    public Gameplay.Skills.Skill Flamme;
    [SerializeField]
    public Gameplay.Skills.Skill Explosion;
    [SerializeField]
    public Gameplay.Skills.Skill Abri;

    public List<Gameplay.Skills.Skill> l_skills;
    [SerializeField]
    public bool hasAttack = false;

    public DragonTree tree;
    public Vector3 dir;

    public bool IsNearPlayer; // joueur proche du dragon
    public bool IsFarPlayer; // joueur loin du dragon

    public bool goHide; // vraie si se dirige vers un abri
    public bool goGetHealth; // vraie si se dirige vers un coeur

    public bool needDodge; // vraie si il doit esquiver
    [HideInInspector]
    public Champion player; // Player


    [SerializeField]
    public int dodge_speed;

    int tmp_speed;

    protected override void Start()
    {
        base.Start();
        // Each skill is replaced by an instantiated copy, and the source is set on that copy.
        Flamme = Instantiate(Flamme);
        Flamme.SetSource(this);
        Explosion = Instantiate(Explosion);
        Explosion.SetSource(this);
        Griffe = Instantiate(Griffe);
        Griffe.SetSource(this);
        Abri = Instantiate(Abri);
        Abri.SetSource(this);
        player = Player.Instance.champion;

        // Only Flamme and Abri are put in l_skills; Griffe and Explosion are not.
        l_skills = new List<Gameplay.Skills.Skill>();
        l_skills.Add(Flamme);
        l_skills.Add(Abri);

        this.goHide = false;
        this.goGetHealth = false;
        this.needDodge = false;

        this.canMove = true;
        

        IsNearPlayer = false;
        IsFarPlayer = false;
        // This is the player's world position normalized, not the direction from the dragon to the
        // player.
        dir = player.transform.position;
        dir.Normalize();
        tree.tick();
        StartCoroutine(TickIntervalle());
        Singleton<SfxManager>.Instance.Play3DFromSFXList(0, this.transform);
        Debug.Log("Speed Drake : "+dodge_speed);
        // The base speed is stored after base.Start and is restored whenever needDodge is false.
        tmp_speed = speed.Value;



    }

    protected override void Update()
    {
        base.Update();
        transform.LookAt(player.transform);
        if(this.needDodge){
            Debug.Log("On augmente la vitesse ici de : "+dodge_speed);
            // With dodge_speed 12 and a base of 6, the speed is 12 while needDodge holds and
            // returns to 6 as soon as it clears.
            this.speed.Value = dodge_speed;
        }else{
            this.speed.Value = tmp_speed;
        }
        Debug.Log("Valeur dodge :" +this.needDodge);
        Debug.Log("Speed atm : "+ speed.Value);

        
    }

    private IEnumerator TickIntervalle ()
    {
        // The loop never ends by itself; it stops when Unity stops the coroutine, for example when
        // the object is destroyed or deactivated.
        while(true){
            yield return new WaitForSeconds(3);
            tree.tick();
            
        }
        
    }
}
