/*
 * Base for timed effects on an Entity. Apply records the source and target. Start begins the
 * clock, Update calls OnUpdate and ends the effect once the elapsed time reaches duration, and
 * Pause banks the time run so far so that a later Start resumes from it. Timing uses Time.time.
 * After End, Start no longer does anything.
 */
using UnityEngine;

public abstract class Effect {

    public Entity target;
    /// Caractéristiques d'un effet

    /// Entity qui a envoyé l'effet
    public Entity source;

    public string name;

    public float duration;

    /// Flags
    protected bool started;
    protected bool ended;

    protected float startTime;
    protected float elapsedTime;

    // Methodes abstraites implémentées par les classes filles

    protected abstract void OnStart();
    protected abstract void OnPause();
    protected abstract void OnUpdate();
    protected abstract void OnEnd();

    public Effect(string name, float duration)
    {
        
        this.name = name;
        this.duration = duration;

        this.started = false;
        this.ended = false;

        this.elapsedTime = 0;
    }

    /// <summary>
    /// Banked time plus the time of the current run: with 2 s banked and a start at t=10, reading
    /// at t=13 gives 5.
    /// </summary>
    public float ElapsedTime
    {
        get
        {
            // Adds the time since the last Start, while running, to the stored elapsedTime.
            return elapsedTime + (started ? Time.time - startTime : 0);
        }
    }

    public float Progression
    {
        get
        {
            // The result is kept in [0,1]: 1.5 s elapsed out of 3 gives 0.5, and 4 s gives 1.
            return Mathf.Clamp01(ElapsedTime / duration);
        }
    }

    public bool Ended
    {
        get
        {
            return ended;
        }
    }

    // Application de l'effet sur un personnage
    public void Apply(Entity source, Entity target)
    {
        this.source = source;
        this.target = target;
    }

    // Interface publique d'un effet

    public void Start()
    {
        // Once an effect has ended it cannot be started again.
        if (ended)
        {
            return;
        }

        started = true;
        startTime = Time.time;

        OnStart();
    }

    public void Update()
    {
        if (!started)
        {
            return;
        }

        OnUpdate();

        // OnUpdate runs before the end check, so the last frame's update happens before OnEnd.
        if (ElapsedTime >= duration)
        {
            End();
        }
    }

    public void Pause()
    {
        if (!started)
        {
            return;
        }

        // The time is banked before started is cleared, because ElapsedTime counts the current run
        // only while started is true.
        elapsedTime = ElapsedTime;
        started = false;

        OnPause();
    }

    protected void End()
    {
        if (ended)
        {
            return;
        }

        elapsedTime = ElapsedTime;
        started = false;

        OnEnd();

        // ended is set only after OnEnd returns.
        ended = true;
    }
}
