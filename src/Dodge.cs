/*
 * Trigger on the dragon: when a projectile not tagged "IAProjectile" enters, it sets needDodge and
 * ticks the behaviour tree at once instead of waiting for the 3 s interval, and DragonIA.Update
 * then switches to dodge speed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Gameplay.Skills.Projectiles;
public class Dodge : MonoBehaviour
{
    [SerializeField]
    public DragonIA dragon;
    private void OnTriggerEnter(Collider other)
    {
        ProjectileObject projectile = other.gameObject.GetComponent<Gameplay.Skills.Projectiles.ProjectileObject>();
        if(projectile != null && projectile.gameObject.tag != "IAProjectile")
        {
            Debug.Log("Il y a un projectile");
            dragon.needDodge=true;
            dragon.tree.tick();
        }

    }


}
