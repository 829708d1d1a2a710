/*
 * Base class for castable abilities. Use checks the cooldown and calls the subclass's Launch. Only
 * when Launch returns true does it record the time and take cost from the caster's mana. The two
 * UseIA overloads do the same through LaunchIA but take no mana. Setting Requested mounts or
 * dismounts the optional range indicator, and Update calls RequestedUpdate each frame while it is
 * requested. SetSource has to be called before Use, because Launch and the mana deduction both
 * read source.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.Skills
{
    public abstract class Skill : MonoBehaviour
    {
        // null means the skill is not initialize
        [CanBeNull]
        [HideInInspector]
        public Entity source;
        public string displayName;
        [TextArea(5, 20)] 
        public string description;
        public int cost;
        public float cooldown;
        public float range;
        public Sprite sprite;
        public bool isInstantaneous;
        public float[] args;
        [CanBeNull]
        public SpellRange rangeObjectPrefab;

        /// <summary>
        /// Starting at float.MinValue makes the skill ready before its first use.
        /// </summary>
        private float lastUse = float.MinValue;

        /// <summary>
        /// Example: with cooldown 2 and a last use at 10, the skill is ready only once Time.time
        /// passes 12.
        /// </summary>
        public bool IsReady => lastUse + cooldown < Time.time;

        /// <summary>
        /// In the same example, Remaining at time 11 is 1. It turns negative once the skill is
        /// ready.
        /// </summary>
        public float Remaining => cooldown - (Time.time - lastUse);

        public void SetSource(Entity source)
        {
            this.source = source;
        }

        protected virtual void Awake()
        {
            if (rangeObjectPrefab == null)
            {
                return;
            }
            // Each skill gets its own indicator instance, created once here and reused by
            // RequestedStart and RequestedEnd.
            rangeObject = Instantiate(rangeObjectPrefab);
        }

        protected bool requested;

        public bool Requested
        {
            get => requested;
            set
            {
                // Setting the same value again does nothing, so Mount and Dismount run only on a
                // real change.
                if (value == requested)
                {
                    return;
                }
                
                requested = value;

                if (requested)
                {
                    RequestedStart();
                }
                else
                {
                    RequestedEnd();
                }
            }
        }
        
        protected abstract bool Launch(Entity source);


        public bool Use()
        {
            Debug.Log("USE !!");
            if (!IsReady)
            {
                return false;
            }

            if (!Launch(source))
            {
                return false;
            }

            lastUse = Time.time;
            Debug.Log("Removing " + cost + " mana");
            source.mana.Value -= cost;

            return true;
        }

        public bool UseIA(Vector3 dest)
        {
            Debug.Log("USE !!");
            if (!IsReady)
            {
                return false;
            }

            if (!LaunchIA(source, dest))
            {
                return false;
            }

            lastUse = Time.time;

            return true;
        }

        public bool UseIA(Champion champ)
        {
            Debug.Log("USE !!");
            if (!IsReady)
            {
                return false;
            }

            if (!LaunchIA(source, champ))
            {
                return false;
            }

            lastUse = Time.time;

            return true;
        }

        protected SpellRange rangeObject;
        
        protected virtual void RequestedStart()
        {
            Debug.Log("Request start " + rangeObject);
            if (rangeObject != null)
            {
                rangeObject.Mount(source, range); 
            }
        }

        protected virtual void RequestedUpdate()
        {
        }

        protected virtual void RequestedEnd()
        {
            if (rangeObject != null)
            {
                rangeObject.Dismount();
            }
        }

        public virtual void Update()
        {
            if (requested)
            {
                RequestedUpdate();
            }
        }

        /// <summary>
        /// The default does nothing and returns true, so UseIA on a skill that does not override it
        /// only starts the cooldown.
        /// </summary>
        protected virtual bool LaunchIA(Entity source, Vector3 dest)
        {
            return true;
        }

        protected virtual bool LaunchIA(Entity source, Champion champion)
        {
            return true;
        }
    }
}
