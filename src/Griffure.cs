/*
 * Dragon claw skill: the AI path damages the player by the source's damage value and plays a sound
 * only when the player is within range, while Launch always fails.
 */
using UnityEngine;
using Gameplay.Skills;

public class Griffure : Gameplay.Skills.Skill
{
    protected override bool Launch(Entity source)
    {
        return false;
    }

    protected override bool LaunchIA(Entity source, Champion player)
    {
        if(Vector3.Distance(source.transform.position,player.transform.position) > range)
            return false;

        Debug.Log("Avant : " + player.health.Value);
        player.TakeDamage(source.damage.Value, source, false);
        Debug.Log("Après : " + player.health.Value);

        Singleton<SfxManager>.Instance.Play3DFromSFXList(10, source.transform);

        return true;
        


    }
}
