/*
 * Damage over time: a TickEffect that calls target.TakeDamage with a fixed amount on each tick,
 * with ticks 0.8 s apart, for the given number of ticks.
 */
using UnityEngine;

// Effet d'allumage sur les cibles pour les infliger des degats
public class Ignite : TickEffect
{
    static float FREQUENCY = 0.8f;

    public int damage;

    public Ignite(int ticks, int damage) 
        : base("Ignite", FREQUENCY, ticks)
    {
        this.damage = damage;
    }

    protected override void OnStart(){
    }

    protected override void OnPause(){}

    protected override void OnEnd()
    {
    }

    protected override void OnTick()
    {
        Debug.Log("Damaging " + damage + " tick n" + elapsedTicks);
        target.TakeDamage(damage, source, true);
    }
}
