/*
 * Event carrying a single integer in its public level field.
 */
using UnityEngine;
using BRIREVAN.Events;

public class LevelChangedEvent : BRIREVAN.Events.Event
{
    public int level;
}
