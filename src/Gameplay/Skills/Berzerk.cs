/*
 * Temporary buff skill. Launch raises the caster's damage, health regen and speed. A coroutine
 * then removes the same amounts after duration seconds.
 */
using System.Collections;
using UnityEngine;

namespace Gameplay.Skills
{
    public class Berzerk : Skill
    {
        public float duration;
        public float damageBuff;
        public int regenBuff;
        public float speedBuff;

        private int appliedDamageBuff;
        private int appliedSpeedBuff;
        
        protected override bool Launch(Entity source)
        {
            // The amounts returned by Apply are stored so ClearBuff subtracts exactly what was
            // added, even if the stats change in the meantime.
            appliedDamageBuff = source.damage.Apply(damageBuff);
            appliedSpeedBuff = source.speed.Apply(speedBuff);

            source.damage.Value += appliedDamageBuff;
            source.healthRegen.Value += regenBuff;
            source.speed.Value += appliedSpeedBuff;

            StartCoroutine(ClearBuff());

            return true;
        }

        private IEnumerator ClearBuff()
        {
            yield return new WaitForSeconds(duration);
            // If the caster is gone when the buff ends, there is nothing to revert.
            if (source != null)
            {
                source.damage.Value -= appliedDamageBuff;
                source.healthRegen.Value -= regenBuff;
                source.speed.Value -= appliedSpeedBuff;
            }
        }
    }
}
