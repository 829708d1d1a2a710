/*
 * Data-free event type; only an empty public constructor is declared.
 */
using UnityEngine;
using BRIREVAN.Events;

public class MainMenuButtonClickedEvent : BRIREVAN.Events.Event
{
    public MainMenuButtonClickedEvent() { } 
}
