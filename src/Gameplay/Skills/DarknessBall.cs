/*
 * Fires one projectile from the caster toward the player's champion. It deals the caster's damage
 * to the first entity other than the caster that it touches.
 */
using Gameplay.Skills.Projectiles;
using UnityEngine;

namespace Gameplay.Skills
{
    public class DarknessBall : Skill
    {
        public ProjectileObject darknessBall;
        
        protected override bool Launch(Entity source)
        {
            // The target is the champion's position at cast time, with its height forced to 0.5,
            // so the shot does not follow later movement.
            Vector3 p_pos = Player.Instance.champion.transform.position;
            p_pos.y = 0.5f;
            Debug.Log(" Enemy Projectile Launched");
            ProjectileObject projo = Instantiate(darknessBall);
            Debug.Log("Projo : " + projo);
            projo.transform.position = new Vector3(transform.position.x , 0.5f , transform.position.z);
            // Init takes the aim point as the start and the flattened champion position as the
            // end, and calls OnProjectileTouch on each contact.
            projo.Init(source.aim.position, p_pos ,6f, OnProjectileTouch);
            SfxManager.Instance.Play3DFromSFXList(12, source.transform);
            source.AnimateAttack();
            
            return true;
        }
        
        protected void OnProjectileTouch(ProjectileObject projectile, GameObject collided)
        {
            Entity entity = collided.GetComponent<Entity>();
            if (entity == source)
            {
                return;
            }
            if(entity != null)
            {
                entity.TakeDamage(source.damage.Value, source, false);
            }
            // Any contact except the caster removes the ball, even with objects that have no
            // Entity.
            projectile.Remove();
        }
    }
}
