/*
 * Drives one character: its stats, four action slots and, when Playable, keyboard and mouse
 * control. Update turns the input axes into a direction and turns left click or the Action1–3
 * buttons into a choice of current action. FixedUpdate moves the character through the
 * CharacterController. A right click raycasts from the main camera and sends the current action to
 * the melee, projectile, trap or power-up launcher. Every launcher starts the cooldown coroutine,
 * and each one except melee also spends mana. getDammage lowers health, and death destroys the
 * object and moves gold. Subclasses fill m_actions in their own Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

// script de personnage
public class Character : MonoBehaviour
{
    public enum PlayerState {
        None, Ignite, Stun, Poison, SlowDown, Reject
    }
    public enum LIST_PLAYER_STAT {
        Pv, Pm, Speed, Att, Def
    }

    private string m_name;      // Nom du personnage
    [SerializeField]
    private int m_pv;           // Points de vie du personnage
    [SerializeField]
    private int m_pm;           // Points de Mana du personnage
    public int m_pvmax;
    public int m_pmmax;
    private float m_speed;      // Vitesse du personnage
    private int m_gold;         // Or du personnage
    private int m_value_gold;   // Or a gagner si tue par le player
    private int m_attaque;
    private int m_defense;
    private PlayerState m_playerState;

    private HashSet<Effect> m_activeEffects;

    [SerializeField]
    private bool Playable;      // Si le personnage est jouable

    /// <summary>
    /// Slot 0 is the left-click auto attack and slots 1–3 belong to the Action1–Action3 buttons.
    /// Awake creates the array, and subclasses fill it.
    /// </summary>
    protected Action[] m_actions;        // tableau d'actions
    public Action m_current_action;      // Action actuelle

    private Rigidbody m_rigidBody;            // Composant Rigidbody
    private CharacterController m_characterController;
    private Camera m_camera;                 // Camera de la scene
    private Animator m_animator;             // Composant Animator
    private Vector3 m_direction = Vector3.zero;

    /// <summary>
    /// Health and mana start at their maxima. Subclasses call this through base(...) with their own
    /// starting values.
    /// </summary>
    public Character(string name, int pv, int pm, float speed){
        this.m_name = name;
        this.m_pv = pv;
        m_pvmax = pv;
        this.m_pm = pm;
        m_pmmax = pm;
        this.m_speed = speed;
        m_activeEffects = new HashSet<Effect>();
    }

    /// <summary>
    /// Awake runs before any Start, so the array already exists when a subclass's Start writes into
    /// it.
    /// </summary>
    protected void Awake(){
        this.m_actions = new Action[4];
        this.m_playerState = PlayerState.None;
        this.m_gold = 0;
        this.m_value_gold = 50;
    }

    /// <summary>
    /// All three components are looked up on this object or its children. Only a missing rigidbody
    /// or animator is logged.
    /// </summary>
    protected void Start(){
        
        this.m_rigidBody = gameObject.GetComponentInChildren<Rigidbody>();
        this.m_characterController = gameObject.GetComponentInChildren<CharacterController>();
        if(!m_rigidBody){ Debug.Log("[ERREUR] : Impossible de trouver un rigidbody attache au personnage"); }
        m_animator = gameObject.GetComponentInChildren<Animator>();
        if(!m_animator){ Debug.Log("[ERREUR] : Impossible de trouver un animator attache au personnage"); }
        
        
    }

    protected void Update(){   

        // Only playable characters read input. FixedUpdate moves only playable ones as well.
        if (Playable){

            // Normalizing keeps diagonal input from being faster: (1,0,1) becomes roughly
            // (0.707,0,0.707).
            SetDirection(new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")).normalized);

            // While the animator bool "Auto" is set, the walk/idle animation and its bools are
            // left as they are.
            if (!m_animator.GetBool("Auto"))
            {
                bool is_moving = m_direction != Vector3.zero;
                m_animator.Play((is_moving) ? "Walk" : "Idle");
                m_animator.SetBool("IsMoving", is_moving);
                m_animator.SetBool("IsIdle", !is_moving);
            }

            if (Input.GetMouseButtonDown(1)){ LaunchAction(); }

            // Left click only selects slot 0 and does not check its cost. The action is fired by a
            // later right click.
            if (Input.GetMouseButtonDown(0)){
                m_current_action = m_actions[0]; // auto attaque
                
                Debug.Log("Chargement de l'auto attaque");
            }

            bool action1 = Input.GetButton("Action1");
			bool action2 = Input.GetButton("Action2");
			bool action3 = Input.GetButton("Action3");

                // A slot is selected only if its cost fits the current mana. The checks run in
                // order, so when several buttons are held the last one that passes wins: Action1
                // and Action3 held with enough mana selects slot 3.
                if(action1 && m_actions[1].getCost() <= m_pm){
                    Debug.Log("Chargement de l'action : 1");
                    m_current_action = m_actions[1]; // action1
                }
                if(action2 && m_actions[2].getCost() <= m_pm){
                    Debug.Log("Chargement de l'action : 2");
                    m_current_action = m_actions[2]; // action2
                }
                if(action3 && m_actions[3].getCost() <= m_pm){
                    Debug.Log("Chargement de l'action : 3");
                    m_current_action = m_actions[3]; // action3
                }
                
        }
    }

    public void SetDirection(Vector3 direction)
    {
        m_direction = direction;
    }

    /// <summary>
    /// The CharacterController is disabled while the transform is set directly and enabled again
    /// afterwards.
    /// </summary>
    public void SetPosition(Vector3 position)
    {
        m_characterController.enabled = false;
        transform.position = position;
        m_characterController.enabled = true;
    }

    /// <summary>
    /// Movement runs at the physics rate with fixedDeltaTime, so a full-length direction covers
    /// m_speed units per second (7 for a Knight).
    /// </summary>
    void FixedUpdate(){
        if(Playable){
            Move();
        }
    }

    /// <summary>
    /// Virtual so that subclasses can replace how the movement is applied.
    /// </summary>
    protected virtual void Move()
    {
        m_characterController.Move(m_speed * Time.fixedDeltaTime * m_direction);
    }

    // Lancement de l'action actuelle
    private void LaunchAction(){
        // An action still in cooldown does nothing. m_current_action must already be set, which
        // subclasses do in their Start.
        if(!m_current_action.getReady()){ return; }

        if(Camera.main == null) { return; }
        RaycastHit hit;
        
        // Casting needs something under the mouse cursor and enough mana. If either is missing,
        // nothing happens and nothing is spent.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && m_current_action.getCost() <= m_pm) {
            // Projectiles and traps aim at the clicked x and z at a fixed height of 0.5.
            Vector3 hitPos = new Vector3(hit.point.x ,0.5f, hit.point.z); // Position ou la souris doit appuyer pour l'action
        Action.TypeOfAction type = m_current_action.getActionType();
            
        switch (type)
        {
            case Action.TypeOfAction.CaC :
                LaunchActionCaC(hit);
                break;
            case Action.TypeOfAction.Projectile :
                LaunchActionProjectile(hitPos);
                break;
            case Action.TypeOfAction.Trap : 
                LaunchActionTrap(hitPos);
                break;
            case Action.TypeOfAction.PowerUp :
                LaunchActionPowerUp();
                break;
            default :
                break;
        }
        }  
    }

    /// <summary>
    /// Damage and cooldown apply only when the clicked collider's object has a Character. A melee
    /// action spends no mana, and a click on empty ground costs nothing.
    /// </summary>
    private void LaunchActionCaC(RaycastHit cible){
        Debug.Log("CaC");
        Character hitCharacter = cible.collider.gameObject.GetComponent<Character>();
        if(hitCharacter){
            hitCharacter.getDammage(m_current_action.getDammage());
            StartCoroutine(CoolDownAction(m_current_action));
        }
    }

    private void LaunchActionProjectile(Vector3 dest){
        Debug.Log("Projectile");
        // The prefab is loaded by name, e.g. "Pelrozo/Actions/Fireball/Prefabs/Fireball".
        GameObject projectile = Instantiate( Resources.Load("Pelrozo/Actions/"+ m_current_action.getName() +"/Prefabs/" + m_current_action.getName()) ) as GameObject;
        // The caster supplies x and z and the prefab keeps its own height. The projectile then
        // flies toward dest.
        projectile.transform.position = new Vector3(transform.position.x, projectile.transform.position.y, transform.position.z);
        projectile.GetComponent<Projectile>().InitProjectile(m_current_action,dest);
        StartCoroutine(CoolDownAction(m_current_action));
        removePm(m_current_action.getCost());
        
    }


    private void LaunchActionTrap(Vector3 dest){
        Debug.Log("Trap");
        GameObject trap = Instantiate( Resources.Load("Pelrozo/Actions/"+ m_current_action.getName() +"/Prefabs/" + m_current_action.getName()) ) as GameObject;
        // The trap is placed exactly at the clicked point at height 0.5.
        trap.transform.position = dest;
        // The trap keeps the action and reads its damage from it.
        trap.GetComponent<Trap>().setAction(m_current_action);
        StartCoroutine(CoolDownAction(m_current_action));
        removePm(m_current_action.getCost());
    }

    private void LaunchActionPowerUp(){
        Debug.Log("Power Up");

        // Each cast adds a new PowerUp component and starts that one.
        gameObject.AddComponent<PowerUp>().InitPowerUp(m_current_action,m_current_action.getBoostType(),this);
        StartCoroutine(CoolDownAction(m_current_action));
        removePm(m_current_action.getCost());
    }

    /// <summary>
    /// Health can go below zero. Death triggers once, on the hit that takes it to 0 or less.
    /// </summary>
    public void getDammage(int dammage){
        m_pv -= dammage;
        // With 5 pv, a hit of 8 leaves -3, and because 5 was still above 0 CharacterDie runs. A
        // further hit from -3 does not call it again.
        if(m_pv <= 0 && m_pv + dammage > 0){CharacterDie();}
    }

    /// <summary>
    /// The callers check cost ≤ m_pm before launching, so mana does not go below zero through those
    /// paths.
    /// </summary>
    public void removePm(int qt){
        m_pm -= qt;
    }

    void RegenPv(){}
    void RegenPm(){}

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the gold transfer below still runs on this
    /// object.
    /// </summary>
    void CharacterDie(){
        Debug.Log("Mort");
        Destroy(this.gameObject);
        
        // The player is recognised by the game object's name "Player". The player loses gold,
        // clamped to 0. Any other character gives its value to the object named "Player", if
        // it is still there.
        if(this.gameObject.name == "Player"){
            // Gold is clamped at zero: 30 gold minus the value of 50 gives -20, which is then set
            // to 0.
            removeGold(m_value_gold);
            if(m_gold <= 0){
                m_gold = 0;
            }
        }else if(GameObject.Find("Player")){
            // The gold goes to the Character found on the object named "Player". A character that
            // is not the player gives its m_value_gold, which is 50 by default.
            Character player = GameObject.Find("Player").GetComponent<Character>();
            player.addGold(m_value_gold);
            Debug.Log("Ajout de gold");
            Debug.Log(player.m_gold);
        }
        
    }

    /// <summary>
    /// Runs on the caster. The action cannot be launched again for getCoolDown seconds; readiness
    /// is stored on the Action object itself.
    /// </summary>
    public IEnumerator CoolDownAction(Action act){
        Debug.Log("Debut du cool down pour l'action : "+ act.getName());
        act.setReady(false);
        yield return new WaitForSeconds(act.getCoolDown());
        act.setReady(true);
        Debug.Log("Fin du coolDown");

    }

    public int getPv(){ return m_pv; }
    public int getPvMax(){ return m_pvmax; }
    public int getPm(){ return m_pm; }
    public int getPmax(){ return m_pmmax; }
    public float getSpeed(){ return m_speed; }
    public void setSpeed(float speed){ this.m_speed = speed; }
    /// <summary>
    /// The position must be between 0 and 3, the indices of the array created in Awake.
    /// </summary>
    public Action getAction(int position){ return m_actions[position]; }
    public Animator getAnimator(){ return this.m_animator; }
    public int getGold(){ return m_gold; }
    public void addGold(int gold) {
        Debug.Log(m_name + " gagne " + gold + " d'or");
        m_gold += gold; 
    }
    public void removeGold(int gold){ m_gold -= gold; }
    public int getGoldValue(){ return m_value_gold; }
}
