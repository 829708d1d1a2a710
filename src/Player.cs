/*
 * Connects input and the HUD to the current champion. Update turns the axes into a move direction,
 * turns the champion toward the mouse point on the ground plane, and maps buttons to skills. A
 * left click requests and fires the auto-attack, the Action buttons only request a skill, a right
 * click fires the pending request, and an instantaneous skill fires in the frame it is requested.
 * SetChampion links the health and mana bars at once and binds skills and stats one frame later.
 * PlayerDeathEvent clears champion, which stops all input handling.
 */
using System.Collections;
using System.Collections.Generic;
using DefaultNamespace;
using Gameplay.Skills.Ranges;
using JetBrains.Annotations;
using BRIREVAN.Events;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class Player : MonoBehaviour
{
    public static Player Instance;
    public PlayerHUD hud;


    public CharacterCamera characterCamera;

    /// <summary>
    /// Null before SetChampion and after the player's death.
    /// </summary>
    [CanBeNull] public Champion champion;

    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        EventManager.Instance.AddListener<GameStateChangedEvent>(e => { OnGameStateChanged(e.state); });
        OnGameStateChanged(Singleton<GameManager>.Instance.GameState);
        
        EventManager.Instance.AddListener<PlayerDeathEvent>(e => { champion = null; });
    }

    public void SetChampion([NotNull] Champion c)
    {
        champion = c;
        
		champion.healthBar = hud.healthBar;
        champion.manaBar = hud.manaBar;
        
        StartCoroutine(DeferHUDCoroutine());

        characterCamera.setCible(c.gameObject);
    }

    private IEnumerator DeferHUDCoroutine()
    {
        yield return null; // It is not clear why, but we need to wait between initial setup and champ binding, as the champion ASkill etc seems to be already initialized but containing a null value

        hud.AAHud.BindSkill(champion.AutoSkill);
        hud.AHud.BindSkill(champion.ASkill);
        hud.EHud.BindSkill(champion.ESkill);
        hud.SpaceHud.BindSkill(champion.SpaceSkill);
        
        hud.stats.BindEntity(champion);
    }

    // Update is called once per frame
    void Update()
    {
        if (champion == null)
            return;
        
        Move();
        Rotate();

        if (Input.GetMouseButtonDown(1))
        {
            champion.LaunchRequestedSkill();
        }
        // A left click replaces any pending request with the auto-attack and fires it at once.
        if (Input.GetMouseButtonDown(0)){
            champion.RequestSkill(champion.AutoSkill);
            champion.LaunchRequestedSkill();
            Debug.Log("Chargement et lancement de l'auto attaque");
        }
        if (Input.GetButtonDown("Action1"))
        {
            champion.RequestSkill(champion.SpaceSkill);
            Debug.Log("Chargement espace");
        }
        if (Input.GetButtonDown("Action2")){
            champion.RequestSkill(champion.ASkill);
            Debug.Log("Chargement a");
        }
        if (Input.GetButtonDown("Action3"))
        {
            champion.RequestSkill(champion.ESkill);
            Debug.Log("Chargement e");
        }
        
        // Checked after the buttons, so pressing the key of an instantaneous skill fires it in the
        // same frame.
        Gameplay.Skills.Skill requested = champion.RequestedSkill;
        if (requested != null)
        {
            if (requested.isInstantaneous){
                champion.LaunchRequestedSkill();
            }
        }
    }

    private void OnGameStateChanged(GameState state)
    {
        bool enabled = state == GameState.gamePlay;
        hud.gameObject.SetActive(enabled);

        if (champion != null)
        {
            champion.gameObject.SetActive(enabled);
        }
    }

    private void Move()
    {
        float VAxis = Input.GetAxis("Vertical");
        float HAxis = Input.GetAxis("Horizontal");

        // No input sets a zero direction, so the champion stops instead of keeping its last
        // heading.
        if (VAxis == 0 && HAxis == 0)
        {
            champion.SetDirection(Vector3.zero);
            return;
        }

        Vector3 directionH = HAxis * Vector3.right;
        Vector3 directionV = VAxis * Vector3.forward;

        Vector3 direction = directionV + directionH;
        // Normalizing makes diagonals and partial axis values full length: both axes at 1 give
        // about (0.707, 0, 0.707), and 0.3 on one axis becomes 1.
        direction.Normalize();

        champion.SetDirection(direction);
    }

    private void Rotate()
    {
        if (Helper.Instance.RaycastPlane(out var mousePosition))
        {
            // Keeping the champion's own height turns it only around the vertical axis.
            var localPosition = new Vector3(mousePosition.x, champion.transform.position.y,
                mousePosition.z);
            champion.transform.LookAt(localPosition);
        }
    }

    public void SetPosition(Vector3 position)
    {
        champion.SetPosition(position);
    }

    public void SetMapTexture()
    {
        hud.minimap.SetMapTexture();
    }

    public void SetASkill(Gameplay.Skills.Skill skill)
    {
        // The old skill is kept until the HUD is rebound, then its GameObject is destroyed.
        Gameplay.Skills.Skill prevASkill = champion.ASkill;
        champion.ASkill = skill;
        hud.AHud.BindSkill(champion.ASkill);
        
        if (prevASkill != null)
            Destroy(prevASkill.gameObject);
    }

    public void SetESkill(Gameplay.Skills.Skill skill)
    {
        Gameplay.Skills.Skill prevESkill = champion.ESkill;
        champion.ESkill = skill;
        hud.EHud.BindSkill(champion.ESkill);
        
        if (prevESkill != null)
            Destroy(prevESkill.gameObject);
    }

    public void SetSpaceSkill(Gameplay.Skills.Skill skill)
    {
        Gameplay.Skills.Skill prevSpaceSkill = champion.SpaceSkill;
        champion.SpaceSkill = skill;
        hud.SpaceHud.BindSkill(champion.SpaceSkill);
        
        if (prevSpaceSkill != null)
            Destroy(prevSpaceSkill.gameObject);
    }

    /// <summary>
    /// Returns false when there is no champion or gold is below the cost; gold equal to the cost is
    /// allowed, so 10 gold buys a cost of 10 and leaves 0.
    /// </summary>
    public bool Buy(int cost)
    {
        if (champion == null)
            return false;
        
        if (champion.gold.Value < cost)
            return false;

        champion.gold.Value -= cost;

        return true;
    }
    
    /// <summary>
    /// Returns the Player object's position, not the champion's.
    /// </summary>
    public Vector3 getPosition(){
        return transform.position;
    }
}
