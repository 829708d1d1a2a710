/*
 * Holds four skill slots, each filled with this champion's own copy of the assigned skill. Awake
 * loads the slots from the default fields. RequestSkill marks one skill as pending if it is ready
 * and costs no more than current mana. LaunchRequestedSkill uses that skill and clears the
 * request, and Update ticks only the pending skill. OnDestroy destroys the copied skill objects.
 */
using Gameplay;
using Gameplay.Skills;
using UnityEngine;
using BRIREVAN.Events;

public class Champion : Entity
{
    /// <summary>
    /// Slot order is auto, A, E, Space, matching the indices the four properties pass to SetSkill.
    /// </summary>
    private Skill[] skills = new Skill[4];

    public Skill DefaultAutoSkill;
    public Skill DefaultASkill;
    public Skill DefaultESkill;
    public Skill DefaultSpaceSkill;

    protected Skill requestedSkill;

    private void SetSkill(Skill skill, int index)
    {
        if (skill == null)
        {
            skills[index] = null;
        }
        else
        {
            // Only the clone gets this champion as its source; the assigned original is left
            // untouched.
            skills[index] = Instantiate(skill);
            skills[index].SetSource(this);
        }

    }

    public Skill AutoSkill {
        get { return skills[0]; }
        set { SetSkill(value, 0); }
    }

    public Skill ASkill {
        get { return skills[1]; }
        set { SetSkill(value, 1); }
    }

    public Skill ESkill {
        get { return skills[2]; }
        set { SetSkill(value, 2); }
    }

    public Skill SpaceSkill {
        get { return skills[3]; }
        set { SetSkill(value, 3); }
    }

    public Skill RequestedSkill {
        get { return requestedSkill; }
    }

    protected override void Awake()
    {
        base.Awake();

        Debug.Log("Awake");
        AutoSkill = DefaultAutoSkill;
        ASkill = DefaultASkill;
        ESkill = DefaultESkill;
        SpaceSkill = DefaultSpaceSkill;
    }

    public void RequestSkill(Skill skill)
    {
        // A cost equal to current mana passes: with 30 mana, cost 30 is accepted and cost 31 is
        // rejected. A rejected request keeps any earlier request in place.
        if (skill == null || skill.cost > mana.Value || !skill.IsReady)
        {
            return;
        }

        // Clearing the old flag first keeps at most one skill flagged Requested.
        if (requestedSkill != null)
        {
            requestedSkill.Requested = false;
        }

        requestedSkill = skill;
        skill.Requested = true;
    }

    public void LaunchRequestedSkill()
    {
        if (requestedSkill == null)
        {
            return;
        }

        requestedSkill.Use();
        requestedSkill.Requested = false;
        requestedSkill = null;
    }

    protected override void Update()
    {
        base.Update();

        // Only the pending skill is updated from here, not every slot.
        if (requestedSkill != null)
        {
            requestedSkill.Update();
        }
    }

    /// <summary>
    /// This override does not call the base death emission.
    /// </summary>
    protected override void EmitDeath()
    {
        EventManager.Instance.Raise(new PlayerDeathEvent());
    }

    private void OnDestroy()
    {
        // The skills were instantiated in SetSkill, so their whole objects are destroyed along
        // with the champion.
        if (ASkill != null)
        {
            Destroy(ASkill.gameObject);
        }
        if (ESkill != null)
        {
            Destroy(ESkill.gameObject);
        }
        if (SpaceSkill != null)
        {
            Destroy(SpaceSkill.gameObject);
        }
        if (AutoSkill != null)
        {
            Destroy(AutoSkill.gameObject);
        }
    }

    public override void TakeDamage(int value, Entity source, bool ignoreResistance = false) {
        base.TakeDamage(value, source, ignoreResistance);
        int temp;
        // Integer Random.Range excludes the upper bound, so temp is 0, 1 or 2, each equally likely
        // to pick one of three sounds.
        temp = Random.Range(0, 3);
        if(temp == 0) Singleton<SfxManager>.Instance.Play3DFromSFXList(7, transform);
        if(temp == 1) Singleton<SfxManager>.Instance.Play3DFromSFXList(14, transform);
        if(temp == 2) Singleton<SfxManager>.Instance.Play3DFromSFXList(15, transform);
    }
}
