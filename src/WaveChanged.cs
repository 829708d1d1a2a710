/*
 * Event carrying one integer wave number in a public field.
 */
using UnityEngine;
using BRIREVAN.Events;

public class WaveChanged : BRIREVAN.Events.Event
{
    public int wave;
}
