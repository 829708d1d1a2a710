/*
 * Holds the data for one ability: name, damage, mana cost, range, cooldown, a readiness flag, a
 * delivery type, an element and a stat boost. The shorter constructors chain into the longer ones
 * and fill in defaults. Character uses the type to choose how to launch the action, and the
 * readiness flag to enforce the cooldown. PowerUp reads the range as the boost duration in seconds
 * and the damage as the boost percentage.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// script de Action
public class Action : MonoBehaviour
{

    // Enum de types d'actions
    public enum TypeOfAction{
        CaC,
        Projectile,
        Trap,
        PowerUp
    }

    // Enum de type d'element
    public enum ActionElement
    {
        None,
        Fire,
        Thunder,
        Ice,
        Poison,
        Air
    }


    // Enum de boost de statistiques
    public enum BOOST_STATISTIQUES
    {
        None,
        Attaque,
        Defense,
        Vitesse
    }

    // Attributs
    private string          act_name;        // Nom de l'action
    private int             dammage;         // dommages infliges par l'action
    private int             cost;            // cout de l'action
    private float           range;           // portee de l'action
    private float           cooldown;        // temps de recuperation
    private bool            IsReady;         // Capable de reutiliser l'action
    private TypeOfAction    type;            // type d'action
    private GameObject      models;          // modèles 3D permettant de dessiner l'action si nécessaire
    private ActionElement   element;         // action elementaire
    /// <summary>
    /// Unlike the other fields this one is public; Character passes its value, through
    /// getBoostType, into PowerUp when a power-up is cast.
    /// </summary>
    public  BOOST_STATISTIQUES boost_type;   // Type de boost de stat


    /// <summary>
    /// Element variant: the boost is forced to None. IsReady starts true, so a freshly built action
    /// can be launched at once.
    /// </summary>
    public Action(string name, int dammage, float range, int cost, float cooldown, TypeOfAction type, ActionElement element){
        this.act_name = name;
        this.dammage = dammage;
        this.cost = cost;
        this.range = range;
        this.cooldown = cooldown;
        this.IsReady = true;
        this.type = type;
        this.element = element;
        this.boost_type = BOOST_STATISTIQUES.None;
    }

    /// <summary>
    /// Boost variant: the element is forced to None. Through these two constructors an action gets
    /// an element or a boost, not both, although setActionElement can still change the element
    /// afterwards.
    /// </summary>
    public Action(string name, int dammage, float range, int cost, float cooldown, TypeOfAction type, BOOST_STATISTIQUES boost_type){
        this.act_name = name;
        this.dammage = dammage;
        this.cost = cost;
        this.range = range;
        this.cooldown = cooldown;
        this.IsReady = true;
        this.type = type;
        this.element = ActionElement.None;
        this.boost_type = boost_type;
    }

    /// <summary>
    /// Only the type is given, so the chain ends in the element constructor with
    /// ActionElement.None.
    /// </summary>
    public Action(string name, int dammage, float range, int cost, float cooldown, TypeOfAction type) : this (name, dammage, range, cost, cooldown, type, ActionElement.None) {}

    /// <summary>
    /// The type defaults to CaC (melee).
    /// </summary>
    public Action(string name, int dammage, float range, int cost, float cooldown) : this (name, dammage, range, cost, cooldown, TypeOfAction.CaC) {}

    /// <summary>
    /// Defaults are cost 0, cooldown 2 s and CaC, so Action("Bite", 5, 3f) gives a free melee
    /// action with a 2 s cooldown and no element.
    /// </summary>
    public Action(string name, int dammage, float range) : this (name, dammage, range, 0, 2f, TypeOfAction.CaC) {}

    /// <summary>
    /// The range defaults to 5; everything else comes from the three-argument defaults.
    /// </summary>
    public Action(string name, int dammage) : this (name, dammage, 5f, 0, 2f, TypeOfAction.CaC) {}

    /// <summary>
    /// Placeholder named "empty" with zero damage, range and cooldown.
    /// </summary>
    public Action() : this("empty", 0, 0f, 0, 0f, TypeOfAction.CaC) {}

    public string getName()         { return act_name; }
    public int getDammage()         { return dammage; }
    public int getCost()            { return cost; }
    /// <summary>
    /// Character.CoolDownAction sets this to false when the action is cast and back to true once
    /// the cooldown has elapsed.
    /// </summary>
    public void setReady(bool value){ this.IsReady = value; }
    public bool getReady()          { return IsReady; }
    public float getCoolDown()      { return cooldown; }
    public float getRange()         { return range; }

    public TypeOfAction getActionType()                       { return type; }
    public void setActionType(TypeOfAction type)              { this.type = type; }
    public void setActionElement(ActionElement element)       { this.element = element; }
    public ActionElement getActionElement()                   { return element; }

    public void debugPrintAction(){ Debug.Log(act_name + " : " + dammage + " degats"); }

    public BOOST_STATISTIQUES getBoostType(){ return boost_type; }
}
