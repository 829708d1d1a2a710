/*
 * Consumable that adds value to the user's speed stat. Nothing in this class subtracts it later.
 */
using UnityEngine;

namespace Gameplay.Inventory
{
    public class SwiftessPotion : Consumable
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
            source.speed.Value += value;
        }
    }
}
