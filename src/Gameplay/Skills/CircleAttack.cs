/*
 * Trap skill whose area follows the caster. The trap object is parented to the caster at the local
 * origin, and each damage tick hits every target except the caster.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Gameplay.Skills
{
    public class CircleAttack : Trap
    {
        protected override TrapObject GenerateTrap(RaycastHit hit)
        {
            var trapObject = Instantiate(trapPrefab);
            trapObject.transform.SetParent(source.transform);
            trapObject.transform.localPosition = Vector3.zero;
            return trapObject;
        }

        protected override void OnDamageTick(TrapObject trap)
        {
            foreach (var enemy in trap.targets)
            {
                if (enemy != source)
                {
                    // Damage is 5 plus a fifth of the caster's damage, rounded down; for example,
                    // a damage value of 23 gives 5 + floor(4.6) = 9.
                    enemy.TakeDamage(5 + Mathf.FloorToInt(source.damage.Value * 0.2f), source);
                }
            }
        }
    }
}
