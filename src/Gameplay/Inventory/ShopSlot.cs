/*
 * Slot subclass for shop entries; like any Slot it holds one bound item.
 */
using UnityEngine;

namespace Gameplay.Inventory
{
    public class ShopSlot : Slot
    {
        void Start()
        {
            
        }
        
        void Update()
        {
            
        }

        void OnClick()
        {

        }


    }
}
