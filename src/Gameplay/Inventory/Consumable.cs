/*
 * Base class for items that are spent on use. Each subclass applies its own effect to the given
 * Entity in Use.
 */
using UnityEngine;

namespace Gameplay.Inventory
{
    public abstract class Consumable : Item
    {
        void Start()
        {
        }

        void Update()
        {
        }

        public abstract void Use(Entity source);
    }
}
