/*
 * Base component for inventory and shop items, holding the item's icon sprite, its cost and the
 * name shown to the player.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Gameplay.Inventory
{
    public abstract class Item : MonoBehaviour
    {
        public Sprite sprite;

        public int cost;

        public string displayName;

        void Start()
        {
        }

        void Update()
        {
        }
    }
}
