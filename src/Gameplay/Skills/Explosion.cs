/*
 * Volley skill. The player Launch only reports success, while LaunchIA starts a coroutine that
 * fires three waves of eight projectiles each, one second apart. Each projectile leaves the
 * caster's aim point toward a random point near the given position, travels exactly range units,
 * plays a sound, and is destroyed after five seconds if it still exists.
 */
using System.Collections;
using DefaultNamespace;
using Gameplay.Skills.Projectiles;
using UnityEngine;


namespace Gameplay.Skills
{
	public class Explosion : Skill
	{
		public ProjectileObject ExplosionPrefab;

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
			return true;
		}

		protected override bool LaunchIA(Entity source, Vector3 dragonPos)
		{
			StartCoroutine(StartExplosion(dragonPos));
			return true;
		}

		private IEnumerator StartExplosion(Vector3 dragonPos)
		{
			
			// Waits one frame before the first wave.
			yield return null;
			for (int i = 0; i < 3; i++)
			{
				// Stops the remaining waves once the caster is gone.
				if (source == null)
				{
					yield break;
				}
				for (int j = 0; j < 8; j++)
				{
					//offset aléatoire depuis la position du dragon 
					float offsetX = Random.Range(-15,15);
					float offsetZ = Random.Range(-15,15);
					Vector3 targetPos = new Vector3(dragonPos.x + offsetX, 0, dragonPos.z + offsetZ); 
					targetPos.y = 0;
					Vector3 aimPosition = source.aim.position;
					aimPosition.y = 0;
					Vector3 realPos = targetPos - aimPosition;
					realPos.Normalize();
					// Only the direction toward the random point is kept; scaling by range makes
					// every projectile cover the same distance.
					realPos *= range;
					var projectile = Instantiate(ExplosionPrefab);
					projectile.Init(source.aim.position, source.aim.position + realPos, 16, OnProjectileTouch);
					
					Singleton<SfxManager>.Instance.Play3DFromSFXList(3, source.transform);
					
					Destroy(projectile.gameObject, 5f);
				}
				yield return new WaitForSeconds(1f);
			}
			
		}

		protected void OnProjectileTouch(ProjectileObject projectile, GameObject collided)
		{
			var collisionEntity = collided.GetComponent<Entity>();
			if (collisionEntity != null)
			{
				Debug.Log(collisionEntity.name);
			}
			if (collisionEntity == source)
			{
				return;
			}
			
			if (collisionEntity != null)
			{
				// Damage is 10 plus the caster's current damage value; for example, a damage value
				// of 15 deals 25.
				collisionEntity.TakeDamage(10+source.damage.Value, source);
			}
			
			projectile.Remove();
		}
	}
}
