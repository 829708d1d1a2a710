/*
 * A skill that heals its caster by half of its maximum health on each launch, then plays a
 * positional sound.
 */
using DefaultNamespace;
using UnityEngine;


namespace Gameplay.Skills.Effects
{
    public class BasicHeal : Skill
    {
        override protected bool Launch(Entity source)
        {
            source.Heal(source.health.Max/2);
            SfxManager.Instance.Play3DFromSFXList(9, source.transform);                        
            return true;
        }

        
    }

}
