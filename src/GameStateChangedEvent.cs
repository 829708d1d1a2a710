/*
 * Event carrying one GameState value in its public state field.
 */
using UnityEngine;
using BRIREVAN.Events;

public class GameStateChangedEvent : BRIREVAN.Events.Event
{
    public GameState state;
}
