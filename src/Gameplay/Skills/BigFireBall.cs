/*
 * Skillshot that fires a large fireball from the caster's aim point toward the cursor's point on
 * the ground plane. The target is always exactly range units away. A hit on another entity deals
 * baseDamage plus the share of the caster's damage that ratio gives through Apply.
 */
using DefaultNamespace;
using Gameplay.Skills.Projectiles;
using UnityEngine;

namespace Gameplay.Skills
{
    public class BigFireBall : Skill
    {
        public float ratio;
        public int baseDamage;
        public ProjectileObject fireBallPrefab;
        
        protected override void RequestedStart()
        {
            base.RequestedStart();
            var spellRangeLinear = rangeObject as Ranges.LinearSpellRange;
            if(spellRangeLinear != null)
            {
				// Widens the linear range preview to 0.7, where the other projectile skills use
				// 0.2.
				spellRangeLinear.SetWidth(.7f);
			}
        }

        protected override bool Launch(Entity source)
        {
			if (Helper.Instance.RaycastPlane(out Vector3 hit))
			{
				hit.y = 0;
				Vector3 currentPos = source.aim.position;
				currentPos.y = 0;
				// Example: with the aim point at (0,1,0), a cursor hit at (3,0,4) and range 10,
				// dir becomes (0.6,0,0.8)×10 = (6,0,8), so the target is (6,1,8).
				Vector3 dir = hit - currentPos;
				dir.Normalize();
				dir *= range;
				
				var projectile = Instantiate(fireBallPrefab);
				projectile.Init(source.aim.position, source.aim.position + dir, 6, OnProjectileTouch);

				return true;
			}
			
			return false;
        }

        protected void OnProjectileTouch(ProjectileObject projectile, GameObject collided)
        {
            var collisionEntity = collided.GetComponent<Entity>();
            // A hit on the caster is ignored and the projectile keeps flying.
            if (collisionEntity == source)
            {
                return;
            }
            
            if (collisionEntity != null)
            {
	            collisionEntity.TakeDamage(baseDamage + source.damage.Apply(ratio), source);
            }

            // Any other collision removes the projectile, whether or not it hit an entity.
            projectile.Remove();
        }
    }
}
