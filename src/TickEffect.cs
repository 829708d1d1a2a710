/*
 * Base for effects that act at fixed intervals. The duration is frequency × (ticks − 1), so the
 * first tick fires at time 0 and the last one at the duration: 0.8 s and 4 ticks give 2.4 s with
 * ticks at 0, 0.8, 1.6 and 2.4.
 */
using UnityEngine;

public abstract class TickEffect : Effect
{
    protected float frequency;

    protected int ticks;
    protected int elapsedTicks;

    public TickEffect(string name, float frequency, int ticks)
        : base(name, frequency * (ticks - 1))
    {
        this.frequency = frequency;
        this.ticks = ticks;

        this.elapsedTicks = 0;
    }

    protected override void OnUpdate()
    {
        // At most one tick fires per Update, even if several intervals have passed since the
        // previous frame.
        if (ElapsedTime >= elapsedTicks * frequency)
        {
            elapsedTicks++;

            OnTick();
        }
    }

    protected abstract void OnTick();
}
