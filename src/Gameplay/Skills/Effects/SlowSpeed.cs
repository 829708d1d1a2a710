/*
 * Lowers the caster's own speed by value on each launch; nothing here bounds the result.
 */
using DefaultNamespace;
using UnityEngine;

namespace Gameplay.Skills.Effects
{
    public class SlowSpeed : Skill
    {
        public int value;
        
        override protected bool Launch(Entity source)
        {
            source.speed.Value -= value;
            return true;
        }

        
    }

}
