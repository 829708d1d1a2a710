/*
 * Holds the MeshRenderer of one spread range line so its color can be set.
 */
using UnityEngine;

namespace Gameplay.Skills.Ranges
{
    public class RangeLineDefault : MonoBehaviour
    {
        public MeshRenderer meshRenderer;
    }
}
