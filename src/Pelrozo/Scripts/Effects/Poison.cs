/*
 * A tick effect named Poison that damages its target by damage on each tick and logs every hit. It
 * passes FREQUENCY and the tick count to TickEffect, and its start, pause and end hooks do
 * nothing.
 */
using Gameplay.Skills;
using UnityEngine;

namespace Pelrozo.Scripts.Effects
{
    public class Poison : TickEffect
    {
        // Effect frequency
        static private float FREQUENCY = 0.5f;
        
        public int damage;

        public Poison(int ticks, int damage) : base("Poison", FREQUENCY, ticks)
        {
            this.damage = damage;
        }


        protected override void OnStart()
        {
        }

        protected override void OnPause()
        {
        }

        protected override void OnEnd()
        {
        }

        protected override void OnTick()
        {
            // Deal damage to target
            Debug.Log("Dealing poison damage " + damage);
            // Passes true as the last argument, where PoisonFlare's direct hit passes false.
            target.TakeDamage(damage, source, true);
        }
    }
}
