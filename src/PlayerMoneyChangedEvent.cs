/*
 * Event carrying one integer money amount as a public field.
 */
using UnityEngine;
using BRIREVAN.Events;

public class PlayerMoneyChangedEvent : BRIREVAN.Events.Event
{
    public int money;
}
