/*
 * Draining trap placed at the ground hit point. On each tick, every target except the caster takes
 * healValue damage, and the caster heals the same amount once per target.
 */
using UnityEngine;

namespace Gameplay.Skills
{
    public class HealTrap : Trap
    {
        public int healValue;
        protected override TrapObject GenerateTrap(RaycastHit hit)
        {
            var trapObject = Instantiate(trapPrefab);
            trapObject.transform.position = hit.point;
            return trapObject;
        }

        protected override void OnDamageTick(TrapObject trap)
        {
            foreach (var enemy in trap.targets)
            {
                if (enemy != source)
                {
                    enemy.TakeDamage(healValue, source);
                    // Example: three targets with a healValue of 5 heal the caster 15 per tick.
                    source.Heal(healValue);
                }
            }
        }
    }
}
