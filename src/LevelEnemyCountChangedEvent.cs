/*
 * Event carrying two integers, killedEnemies and minKilledEnemies, as public fields.
 */
using UnityEngine;
using BRIREVAN.Events;

public class LevelEnemyCountChangedEvent : BRIREVAN.Events.Event
{
    public int killedEnemies;
    public int minKilledEnemies;
}
