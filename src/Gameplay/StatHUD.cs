/*
 * Label that shows one stat's value and refreshes it every frame once BindStat has supplied the
 * stat.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class StatHUD : MonoBehaviour
    {
        public Text label;
        [CanBeNull]
        [HideInInspector]
        public Stat stat;

        public void BindStat(Stat stat)
        {
            this.stat = stat;
        }

        private void Update()
        {
            // Nothing is drawn until a stat is bound.
            if (stat == null)
            {
                return;
            }

            label.text = stat.Value + "";
        }
    }
}
