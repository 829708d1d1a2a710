/*
 * Flame skillshot that uses the same aiming as the fireball. The player Launch targets the
 * cursor's point on the ground plane, and LaunchIA targets a given destination. Each hit on
 * another entity deals 10 plus the caster's current damage value.
 */
using DefaultNamespace;
using Gameplay.Skills.Projectiles;
using UnityEngine;

namespace Gameplay.Skills
{
    public class Flamme : Skill
    {
        public ProjectileObject flammePrefab;

        protected override void RequestedStart()
        {
            base.RequestedStart();
            var spellRangeLinear = rangeObject as Ranges.LinearSpellRange;
            if (spellRangeLinear != null)
            {
                spellRangeLinear.SetWidth(.2f);
            }
        }

        protected override bool Launch(Entity source)
        {
			if (Helper.Instance.RaycastPlane(out Vector3 hit))
			{
				hit.y = 0;
				Vector3 currentPos = source.aim.position;
				currentPos.y = 0;
				Vector3 dir = hit - currentPos;
				dir.Normalize();
				// Scaling the unit direction by range fixes how far the projectile goes, whatever
				// the cursor distance.
				dir *= range;

				var projectile = Instantiate(flammePrefab);
				projectile.Init(source.aim.position, source.aim.position + dir, 6, OnProjectileTouch);

				return true;
			}
			
			return false;
        }

		protected override bool LaunchIA(Entity source, Vector3 dest)
		{
			Vector3 hit = dest;
			hit.y = 0;
			Vector3 currentPos = source.aim.position;
			currentPos.y = 0;
			Vector3 dir = hit - currentPos;
			dir.Normalize();
			dir *= range;

			var projectile = Instantiate(flammePrefab);
			// The AI path passes 8 to Init, where the player path passes 6, and it also plays a
			// sound.
			projectile.Init(source.aim.position, source.aim.position + dir, 8, OnProjectileTouch);
			
			Singleton<SfxManager>.Instance.Play3DFromSFXList(4, source.transform);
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
                // Example: a caster damage value of 15 deals 25.
                collisionEntity.TakeDamage(10+source.damage.Value, source);
            }

            projectile.Remove();
        }
    }
}
