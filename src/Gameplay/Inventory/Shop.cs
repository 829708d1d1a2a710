/*
 * Shop canvas toggled from the keyboard: holding B shows it and holding C hides it. Because
 * Inventory also closes on C, that key closes both panels together. reinitAff hides the text and
 * icon of every child of panelBoutique, and it expects each child's first child to carry an Image.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay.Inventory
{
    public class Shop : MonoBehaviour
    {
        private List<Slot> shopSlots;
        public List<Item> items;

        public GameObject panelBoutique;
        void Start()
        {
        }

        void reinitAff(){


            Debug.Log("Cette fonction renit l'affichage de la boutique");


            Debug.Log(panelBoutique.transform.childCount);
            for (int i = 0; i <panelBoutique.transform.childCount;i++){
                // Logs each text's enabled state before it is cleared.
                Debug.Log(panelBoutique.transform.GetChild(i).GetComponentInChildren<Text>().enabled);
                panelBoutique.transform.GetChild(i).GetComponentInChildren<Text>().enabled = false;
                panelBoutique.transform.GetChild(i).GetChild(0).GetComponent<Image>().enabled = false;
            }
            Debug.Log("Test");
        }
        public void Toggle([CanBeNull] bool force)
        {
            gameObject.GetComponent<Canvas>().enabled = force;
        }
        void Update()
        {
            if (Input.GetKey(KeyCode.B))
            {
                Toggle(true);
            }
            if (Input.GetKey(KeyCode.C))
            {
                Toggle(false);
            }
        }
    }
}
