/*
 * Fireball skillshot with a player path and an AI path. Launch aims at the cursor's point on the
 * ground plane, and LaunchIA aims at a given destination. Both send a projectile from the caster's
 * aim point in that horizontal direction for exactly range units. A hit on another entity deals
 * baseDamage and applies an Ignite effect built from ticks and tickDamage.
 */
using DefaultNamespace;
using Gameplay.Skills.Projectiles;
using UnityEngine;

namespace Gameplay.Skills
{
    public class FireBall : Skill
    {
        public ProjectileObject fireBallPrefab;
        public int baseDamage;
        public int ticks;
        public int tickDamage;
        protected override void RequestedStart()
        {
            base.RequestedStart();
            var spellRangeLinear = rangeObject as Ranges.LinearSpellRange;
            if(spellRangeLinear != null)
            {
                spellRangeLinear.SetWidth(.2f);
            }
        }

        protected override bool Launch(Entity source)
        {
			if(Helper.Instance.RaycastPlane(out Vector3 hit))
            {
				// The point from RaycastPlane already lies at y = 0, so only the aim point needs
				// flattening.
				Vector3 currentPos = source.aim.position;
				currentPos.y = 0;
                Vector3 dir = hit - currentPos;
				dir.Normalize();
                // Normalizing and then scaling fixes the distance at range, however far away the
                // cursor is. Example: a direction of (3,0,4) with range 10 becomes (6,0,8).
                dir *= range;
                
                var projectile = Instantiate(fireBallPrefab);
                projectile.Init(source.aim.position, source.aim.position + dir, 6, OnProjectileTouch);


                return true;
            }

            return false;
        }

		protected override bool LaunchIA(Entity source, Vector3 dest)
		{
			Vector3 hit = dest;
			// The destination is flattened so the direction stays horizontal, as on the player
			// path.
			hit.y = 0;
			Vector3 currentPos = source.aim.position;
			currentPos.y = 0;
			Vector3 dir = hit - currentPos;
			dir.Normalize();
			dir *= range;

			var projectile = Instantiate(fireBallPrefab);
			projectile.Init(source.aim.position, source.aim.position + dir, 6, OnProjectileTouch);

			return true;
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
                collisionEntity.TakeDamage(baseDamage, source);
                // Each hit gets its own Ignite built from ticks and tickDamage.
                var ignite = new Ignite(ticks, tickDamage);
                collisionEntity.ApplyEffect(ignite, source);
            }

            // Any other collision removes the projectile, whether or not it hit an entity.
            projectile.Remove();
        }
    }
}
