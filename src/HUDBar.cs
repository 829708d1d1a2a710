/*
 * Fills a UI image to a stat's ratio; subclasses may override Set.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDBar : MonoBehaviour
{
    public Image fill;

    public virtual void Set(Stat stat)
    {
        fill.fillAmount = stat.Ratio;
    }
}
