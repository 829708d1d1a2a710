/*
 * HUD bar that also prints the stat's current value as text after the base bar update.
 */
using UnityEngine.UI;

namespace Gameplay
{
    public class PlayerHUDBar : HUDBar
    {
        public Text text;

        public override void Set(Stat stat)
        {
            base.Set(stat);
            text.text = stat.Value + "";
        }
    }
}
