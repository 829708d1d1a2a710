/*
 * Event carrying one integer score value as a public field.
 */
using UnityEngine;
using BRIREVAN.Events;

public class PlayerScoreChangedEvent : BRIREVAN.Events.Event
{
    public int score;
}
