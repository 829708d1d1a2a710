/*
 * Spawns the explo prefab at the caster's position, requests a sound, plays the attack animation
 * and starts the prefab's ParticleSystem. It deals no damage and always returns true.
 */
using UnityEngine;

namespace Gameplay.Skills
{
    public class ExplosionBoum : Skill
    {
        public GameObject explo;
        
        protected override bool Launch(Entity source)
        {
            GameObject instance = Instantiate(explo);
            instance.transform.position = source.transform.position;
            ParticleSystem particle = instance.GetComponent<ParticleSystem>();
            Debug.Log("Explo : " + explo); 
            SfxManager.Instance.Play3DFromSFXList(6, source.transform);
            source.AnimateAttack();
            particle.Play();
            
            return true;
        }
    }
}
