/*
 * Temporary stat boost. Each cast adds one of these components; it applies the boost at once,
 * waits the action's range in seconds, undoes the boost and then removes itself. Only Vitesse
 * changes anything; every other stat falls through to the default branch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PowerUp : MonoBehaviour
{
    private Action.BOOST_STATISTIQUES m_stat;
    private Action m_action;
    private Character m_character;

    public void InitPowerUp(Action act, Action.BOOST_STATISTIQUES stat, Character character)
    {
        m_action = act;
        m_stat = stat;
        m_character = character;
        Debug.Log("Wait "+ act.getRange() + " seconds");
        StartCoroutine(ActivatePowerUp());
    }

    private void StartPowerUp()
    {
        switch (m_stat)
        {
            case Action.BOOST_STATISTIQUES.Vitesse :
                // The speed grows by the action's damage taken as a percent: 7 + 7 × 35 / 100 =
                // 9.45.
                m_character.setSpeed(m_character.getSpeed() + m_character.getSpeed() * m_action.getDammage() / 100);
                break;
            default :
                break;
        }
    }

    private void StopPowerUp()
    {
        switch (m_stat)
        {
            case Action.BOOST_STATISTIQUES.Vitesse :
                // Dividing by 1.35 reverses the multiplication (9.45 / 1.35 = 7). Because boosts
                // multiply, overlapping boosts also unwind correctly in any order.
                m_character.setSpeed(m_character.getSpeed() / (1f + m_action.getDammage() / 100f));
                break;
            default :
                break;
        }
    }

    IEnumerator ActivatePowerUp()
    {
        StartPowerUp();
        Debug.Log("Wait "+ m_action.getRange() + " seconds");
        yield return new WaitForSeconds(m_action.getRange());
        StopPowerUp();
        Debug.Log("Destruction");
        // Destroy(this) removes only this component, not the character.
        Destroy(this);
    }
}
