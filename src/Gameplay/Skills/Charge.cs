/*
 * Melee strike against the player's champion. Launch succeeds only when the player singleton and
 * its champion both exist and the champion is within range. It then requests a sound, plays the
 * attack animation and starts DealDamage, which applies the hit after attackDelay. A false return
 * leaves cooldown and mana untouched in Skill.Use.
 */
using System.Collections;
using DefaultNamespace;
using UnityEngine;

namespace Gameplay.Skills
{
    public class Charge : Skill
    {
        public float attackDelay;
        
        protected override bool Launch(Entity source)
        {
            Player player = Player.Instance;
            
            if (player == null)
            {
                return false;
            }
            Champion champion = player.champion;
            
            if (champion == null)
            {
                return false;
            }

            if (Vector3.Distance(source.transform.position, champion.transform.position) > range)
            {
                return false;
            }
            
            SfxManager.Instance.Play3DFromSFXList(2, source.transform);

            source.AnimateAttack();
            StartCoroutine(DealDamage(champion));
            
            return true;
        }

        private IEnumerator DealDamage(Champion champion)
        {
            // The hit lands after the wind-up. In that time the caster may have been destroyed or
            // the champion may have left range, so both are checked again.
            yield return new WaitForSeconds(attackDelay);

            if (this.source == null)
            {
                yield break;
            }
            
            if (Vector3.Distance(source.transform.position, champion.transform.position) <= range)
            {
                champion.TakeDamage(source.damage.Value, source, false);
            }
        }
    }
}
