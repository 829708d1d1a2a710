/*
 * Base class for wearable items that raise an entity's damage stat by addedDamage. OnEquip adds
 * the amount and OnRemove subtracts it, so the two calls must be paired.
 */
using UnityEngine;

namespace Gameplay.Inventory
{
    public abstract class Equipment : Item
    {
        public int addedDamage;
        /// <summary>
        /// new hides Item.displayName, so code that holds the object as an Item reads the other
        /// field.
        /// </summary>
        public new string displayName;

        
        void Start()
        {
            
        }
        
        void Update()
        {
            
        }
        
        public void OnEquip(Entity source)
        {
            source.damage.Value += addedDamage;
        }

        public void OnRemove(Entity source)
        {
            source.damage.Value -= addedDamage;
        }
        
    }
}
