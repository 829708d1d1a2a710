/*
 * Event carrying a float eScore value, unlike the integer score events.
 */
using UnityEngine;
using BRIREVAN.Events;

public class ScoreItemEvent : BRIREVAN.Events.Event
{
    public float eScore;
}
