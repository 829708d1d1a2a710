/*
 * Scene singleton that holds the good and bad indicator colors read by range objects. Instance is
 * set in Awake, so the last one to wake is the one used.
 */
using UnityEngine;

namespace Gameplay.Skills.Ranges
{
    public class RangeManager : MonoBehaviour
    {
        public static RangeManager Instance;

        public Color goodColor;
        public Color badColor;

        public CircularSpellRange circularSpellRange;
        public LinearSpellRange linearSpellRange;
        private void Awake()
        {
            Instance = this;
        }
    }
}
