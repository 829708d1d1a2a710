/*
 * Knight character with 40 pv, 75 pm and speed 7. Start fills the four slots (melee, fireball
 * projectile, speed boost, fire trap) and selects the melee slot.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// script de personnage Knight
public class Knight : Character {
    public Knight() : base("Knight", 40, 75, 7) { }

    void Start() {
        base.Start();
        m_actions[0] = new Action("Slash",10,5f,0,1f,Action.TypeOfAction.CaC);
        m_actions[1] = new Action("Fireball",15,15f,3,5f,Action.TypeOfAction.Projectile);
        // For the boost, 35 is the speed increase in percent and 5 is how long it lasts in
        // seconds.
        m_actions[2] = new Action("Boost Vitesse",35,5f,2,5f,Action.TypeOfAction.PowerUp,Action.BOOST_STATISTIQUES.Vitesse);
        m_actions[3] = new Action("FireTrap",2,5f,2,5f,Action.TypeOfAction.Trap);
        m_current_action=m_actions[0];
    }
}
