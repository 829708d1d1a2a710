/*
 * An integer stat with an upper bound: setting Value clamps it to Max, reading clamps it at 0, and
 * changing Max clamps the stored value again.
 */
using BRIREVAN.Events;
using UnityEngine;

public class Stat
{
    private int value;
    private int max;

    public Stat(int value, int max = int.MaxValue)
    {
        this.value = value;
        this.max = max;
    }

    public int Value
    {
        get { return Mathf.Max(0, value); }
        set
        {
            this.value = Mathf.Min(value, Max);
        }
    }

    public int Max
    {
        get => max;
        set
        {
            max = value;
            // max can change
            Value = this.value;
        }
    }

    /// <summary>
    /// Ratio uses the stored value, so a value of -5 with a max of 100 gives -0.05.
    /// </summary>
    public float Ratio => 1f * value / max;

    public int Apply(float ratio)
    {
        // RoundToInt rounds halves to even: 0.25 of 10 gives 2.5 and returns 2.
        return Mathf.RoundToInt(ratio * Value);
    }

}
