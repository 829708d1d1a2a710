/*
 * Consumable that restores value health to the entity that uses it, through Entity.Heal.
 */
using UnityEngine;

namespace Gameplay.Inventory
{
    public class Heal : Consumable
    {
        public int value;
        void Start()
        {
        }

        void Update()
        {
        }

        public override void Use(Entity source)
        {
            source.Heal(value);
        }
    }
}
