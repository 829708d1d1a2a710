/*
 * Monster with 30 pv, 10 pm and speed 10, and a single melee action "Charge" in slot 0.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// script de personnage MonsterBasic
public class MonsterBasic : Character {
    public MonsterBasic() : base("Monster Basic", 30, 10, 10) { }

    void Start() {
        base.Start();
        m_actions[0] = new Action("Charge",2,3f,0,2f);
        m_current_action=m_actions[0];
    }
}
