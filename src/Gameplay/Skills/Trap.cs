/*
 * Base for ground traps. Launch checks the ground point under the cursor against range, asks the
 * subclass to create the trap, then gives it OnDamageTick, duration and frequency. Subclasses only
 * choose placement and the effect of each tick.
 */
using DefaultNamespace;
using UnityEngine;

namespace Gameplay.Skills
{
    public abstract class Trap : Skill
    {
        public float duration;

        public float frequency;

        public TrapObject trapPrefab;


        protected abstract TrapObject GenerateTrap(RaycastHit hit);

        protected abstract void OnDamageTick(TrapObject trap);

        protected override bool Launch(Entity source)
        {
            Helper helper = Helper.Instance;
            if (helper.RaycastGround(out RaycastHit hit))
            {
                // Unlike MudZone, this check keeps the hit point's height.
                if (Vector3.Distance(hit.point, source.transform.position) > range)
                {
                    return false;
                }
                
                TrapObject trap = GenerateTrap(hit);
                // If a subclass returns null the cast fails, so no cooldown or mana is spent.
                if (trap == null)
                {
                    return false;
                }
                
                trap.Init(source, OnDamageTick, duration, frequency);
                return true;
            }

            return false;
        }
    }
}
