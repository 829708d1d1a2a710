using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Gameplay.Inventory
{
    public class Inventory : MonoBehaviour
    {
        public List<Slot> collectableSlots = new List<Slot>();
        public List<Slot> equipmentSlots = new List<Slot>();

        private GameObject panelInventaire;

        public Consumable test;

        public Sprite pomme;

        void Update()
        {
            // GetKey is true on every frame the key is held, so Toggle runs again each of those
            // frames.
            if (Input.GetKey(KeyCode.I))
            {
                Toggle(true);
            }
            if (Input.GetKey(KeyCode.C))
            {
                Toggle(false);
            }
        }

        void Start()
        {
            // The panel must be child 0. Each panel child is expected to hold an Image as its
            // child 0 and a Text as its child 1.
            panelInventaire = gameObject.transform.GetChild(0).gameObject;
            reinitAff();
            AddConsumable(test);

        }

        void reinitAff()
        {
            Debug.Log("Cette fonction renit l'affichage de l'inventaire ");


            Debug.Log(panelInventaire.transform.childCount);
            for (int i = 0; i < panelInventaire.transform.childCount; i++)
            {
                panelInventaire.transform.GetChild(i).GetChild(1).GetComponent<Text>().enabled = false;
                panelInventaire.transform.GetChild(i).GetChild(0).GetComponent<Image>().enabled = false;
            }
            Debug.Log("Test");
        }
        void AddConsumable(Consumable c)
        {
            Slot c_slot = new Slot();
            c_slot.Bind(c);
            Debug.Log(c_slot);
            collectableSlots.Add(c_slot);
        }

        void AddEquipment(Equipment e)
        {
            Slot e_slot = new Slot();
            e_slot.Bind(e); 
            equipmentSlots.Add(e_slot);
        }

        public void Toggle([CanBeNull] bool force)
        {
            // force sets the Canvas state directly, and the redraw below runs on both show and
            // hide.
            gameObject.GetComponent<Canvas>().enabled = force;
            AffichageCons();
        }

        void AffichageCons() 
        {
            Debug.Log(collectableSlots.Count);
            // The panel needs at least as many children as there are consumable slots, otherwise
            // GetChild throws.
            for (int i = 0; i < collectableSlots.Count; i++) {
                panelInventaire.transform.GetChild(i).GetChild(0).GetComponent<Image>().enabled = true;
                panelInventaire.transform.GetChild(i).GetChild(0).GetComponent<Image>().sprite = collectableSlots[i].item.sprite;
                
            }
        }
    }


    // on créer les Slots 

    public class InventorySlot : Slot
    {
        /// <summary>
        /// Stack count for the slot, written only through SetQuantity.
        /// </summary>
        private int quantity; 

        void SetQuantity(int value)
        {
            quantity = value;
        }

        void Start()
        {
            
        }
        
        void Update()
        {
            
        }
    }
}
