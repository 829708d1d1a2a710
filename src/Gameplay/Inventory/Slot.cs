/*
 * Plain container that pairs one slot with an Item; the item may be null until Bind sets it.
 */
using JetBrains.Annotations;

namespace Gameplay.Inventory
{
    public class Slot
    {
        [CanBeNull]
        public Item item;

        public void Bind(Item itemBind)
        {
            this.item = itemBind;
        }
    }
}
