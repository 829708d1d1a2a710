using System.Collections.Generic;
using BRIREVAN.Events;
using UnityEngine;

/// <summary>
/// Base of the champion, the monsters and the dragon: stats, movement, damage, effects and death.
/// </summary>
public class Entity : MonoBehaviour
{
    [Header("Stats")]
    [SerializeField] private int baseHealth = 100;
    [SerializeField] private int baseMana = 100;
    [SerializeField] private int baseDamage = 10;
    [SerializeField] private int baseResistance = 0;
    [SerializeField] private int baseSpeed = 5;
    [SerializeField] private int baseHealthRegen = 0;
    [SerializeField] private int baseManaRegen = 0;
    [SerializeField] private int baseGold = 0;

    public Stat health;
    public Stat mana;
    public Stat damage;
    public Stat resistance;
    public Stat speed;
    public Stat healthRegen;
    public Stat manaRegen;
    public Stat gold;

    /// Where projectiles start
    public Transform aim;

    public HUDBar healthBar;
    public HUDBar manaBar;

    private CharacterController characterController;
    private Animator animator;
    private Vector3 direction = Vector3.zero;
    private float regenTime;
    private List<Effect> effects = new List<Effect>();

    public bool IsDead { get; private set; }

    /// <summary>
    /// Stats are built from the base fields in Awake, so they exist before any Start reads them.
    /// </summary>
    protected virtual void Awake()
    {
        health = new Stat(baseHealth, baseHealth);
        mana = new Stat(baseMana, baseMana);
        damage = new Stat(baseDamage);
        resistance = new Stat(baseResistance);
        speed = new Stat(baseSpeed);
        healthRegen = new Stat(baseHealthRegen);
        manaRegen = new Stat(baseManaRegen);
        gold = new Stat(baseGold);

        characterController = GetComponent<CharacterController>();
        // The Animator may sit on a child model, or be absent; AnimateAttack allows for null.
        animator = GetComponentInChildren<Animator>();
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
        // Entities move on the ground: the vertical part of the direction is left out.
        characterController.Move(new Vector3(direction.x, 0, direction.z) * speed.Value * Time.deltaTime);

        // Regeneration comes by whole seconds.
        regenTime += Time.deltaTime;
        // A 2.5-second frame runs the loop twice and keeps 0.5 toward the next tick.
        while (regenTime >= 1)
        {
            regenTime -= 1;
            Heal(healthRegen.Value);
            mana.Value += manaRegen.Value;
        }

        // Effects are not MonoBehaviours: their owner updates them until they end.
        for (int i = effects.Count - 1; i >= 0; i--)
        {
            // Walking from back to front lets RemoveAt drop an ended effect without skipping the
            // next one.
            effects[i].Update();
            if (effects[i].Ended)
            {
                effects.RemoveAt(i);
            }
        }

        if (healthBar != null)
        {
            healthBar.Set(health);
        }
        if (manaBar != null)
        {
            manaBar.Set(mana);
        }
    }

    public void SetDirection(Vector3 direction)
    {
        this.direction = direction;
    }

    public void SetPosition(Vector3 position)
    {
        // The CharacterController is disabled while the position is set, so it cannot overwrite the teleport.
        characterController.enabled = false;
        transform.position = position;
        characterController.enabled = true;
    }

    public virtual void TakeDamage(int value, Entity source, bool ignoreResistance = false)
    {
        if (IsDead)
        {
            return;
        }

        // A resistance of 15 against 10 damage gives 0, never a heal.
        int taken = ignoreResistance ? value : Mathf.Max(0, value - resistance.Value);
        health.Value -= taken;

        if (health.Value <= 0)
        {
            // IsDead is set before Die, so hits arriving during death handling return early.
            IsDead = true;
            Die(source);
        }
    }

    protected virtual void Die(Entity source)
    {
        // Both events are raised before Destroy; Unity destroys the object at frame end, so
        // listeners can still reach it.
        EmitDeath();
        EmitDestroy();
        Destroy(gameObject);
    }

    protected virtual void EmitDeath()
    {
        EventManager.Instance.Raise(new EntityDieEvent { entity = this });
    }

    protected void EmitDestroy()
    {
        EventManager.Instance.Raise(new EntityDestroyEvent());
    }

    public void Heal(int value)
    {
        health.Value += value;
    }

    public void ApplyEffect(Effect effect, Entity source)
    {
        // Apply binds source and target before Start, and only then does the effect join the list
        // Update runs.
        effect.Apply(source, this);
        effect.Start();
        effects.Add(effect);
    }

    public void AnimateAttack()
    {
        if (animator != null)
        {
            animator.SetTrigger("Attack");
        }
    }
}
