/*
 * Keeps three string inventories (consumables, equipment items and spells), each as a list with
 * one entry per unit, plus a list of Matching records that ties each distinct name to a display
 * cell. AjouterObjet appends a unit and gives a first-seen name the next free cell.
 * afficheInventaire clears every cell, counts each record's units into slot and draws the icon and
 * count through UpdateTxt. suppObjet removes one unit and, once none remain, drops the record and
 * renumbers the rest. typeInventaire is shared state that picks the category for adding, removing
 * and drawing; keys I, O, P and C in Update show or hide categories.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Inventaire : MonoBehaviour
{
    /// <summary>
    /// Set true when a category key shows the panel and false when C hides it.
    /// </summary>
    private bool afficher;
    /// <summary>
    /// Consumables held as one entry per unit, so quantity is the number of equal strings: two
    /// pomme entries mean two apples.
    /// </summary>
    public List<string> listeInventaire = new List<string>();
    /// <summary>
    /// Equipment items and spells, each kept as one entry per unit in the same way.
    /// </summary>
    public List<string> InventaireItems = new List<string>();
    public List<string> InventaireSorts = new List<string>();
    private GameObject P;

    /// <summary>
    /// One record per distinct consumable name, in order of first arrival, giving the cell where it
    /// is drawn.
    /// </summary>
    public List<Matching> MatchingSlot = new List<Matching>();
    /// <summary>
    /// Same records for equipment items and for spells.
    /// </summary>
    public List<Matching> MatchingSlotItems = new List<Matching>();

    public List<Matching> MatchingSlotSorts = new List<Matching>();


    /// <summary>
    /// Unit count per display cell, sized in Start to the panel's child count; entry i belongs to
    /// record i of the category shown last, and Utiliser reads and decrements it.
    /// </summary>
    public int[] slot;
    /// <summary>
    /// Next free cell per category: it rises when a new name gets a record and falls when a record
    /// is removed.
    /// </summary>
    private int numLastSlot;
    private int numLastSlotItems;
    private int numLastSlotSorts;

    /// <summary>
    /// Shared category selector: AjouterObjet sets it from a known name, Update sets it from the
    /// key pressed, and suppObjet and Utiliser branch on whatever value it last held.
    /// </summary>
    public string typeInventaire;

    /// <summary>
    /// Icons for the known names; UpdateTxt picks one by comparing the name string, so a new item
    /// needs a field here and a branch there.
    /// </summary>
    public Sprite pomme;
    public Sprite banane;
    public Sprite raisin;
    public Sprite poisson;
    public Sprite pain;

    public Sprite potionBleu;
    public Sprite potionVert;

    public Sprite casque1;
    public Sprite armure1;
    public Sprite shoes1;
    public Sprite gant1;
    public Sprite bouclier1;
    public Sprite epee1;




    void Start()
    {
        // The panel starts hidden until a category key is pressed.
        GetComponent<Canvas>().enabled = false;
        P = transform.GetChild(0).gameObject; // P représente la panel dans lequel on retrouve les cases 
        // One counter per cell, so a category can draw at most this many distinct names.
        slot = new int[P.transform.childCount]; // on retrouve les cases 
        // Counters start at zero so the seeded names below take cells 0, 1, 2 in order.
        numLastSlot = 0;
        numLastSlotItems = 0;
        numLastSlotSorts = 0;

        // Starting stock: epee1 and armure1 take Items cells 0 and 1; pomme takes Consommables
        // cell 0 and, added twice, counts 2; poisson and pain take cells 1 and 2.
        AjouterObjet("epee1");
        AjouterObjet("armure1");
        AjouterObjet("pomme");
        AjouterObjet("pomme");
        AjouterObjet("poisson");
        AjouterObjet("pain");

    }

    /// <summary>
    /// Zeroes every counter and hides the icon (child 0) and count text (child 1) of every cell, so
    /// each cell of the panel must have both children in that order.
    /// </summary>
    void reinitAff()
    {


        for (int i = 0; i < slot.Length; i++)
        {
            slot[i] = 0;
        }

        Debug.Log("Cette fonction renit l'affichage");

        for (int i = 0; i < P.transform.childCount; i++)
        {
            P.transform.GetChild(i).GetChild(1).GetComponent<Text>().enabled = false;
            P.transform.GetChild(i).GetChild(0).GetComponent<Image>().enabled = false;

        }

    }


    /// <summary>
    /// Redraws one category from scratch. Each record is counted by scanning the per-unit list, and
    /// the count goes to slot at the record's list index and is drawn at its position; the cost is
    /// records times units. Example: listeInventaire pomme, pomme, poisson with records pomme 0 and
    /// poisson 1 gives slot[0] = 2 and slot[1] = 1. An unknown type only clears the cells.
    /// </summary>
    public void afficheInventaire(string typeInv)
    {
        Debug.Log("Type de l'inventaire : " + typeInv);
        // Clearing first keeps cells of names no longer present, or of another category, from
        // showing old icons and counts.
        reinitAff();
        int nb = 0;
        string nomObjet;
        string txtDpObjet;

        if (typeInv == "Consommables")
        {

            // With no units nothing is drawn, so every cell stays hidden.
            if (listeInventaire.Count > 0)
            {

                Debug.Log("Plus de 0 consommable'");

                Debug.Log(MatchingSlot.Count);


                for (int i = 0; i < MatchingSlot.Count; i++)
                {
                    Debug.Log(MatchingSlot[i].nomObj + " : " + MatchingSlot[i].position);


                    nomObjet = MatchingSlot[i].nomObj;
                    nb = 0;
                    // Counting uses exact string equality with the record's name.
                    for (int j = 0; j < listeInventaire.Count; j++)
                    {

                        if (listeInventaire[j] == nomObjet)
                        {
                            nb++;

                        }

                    }

                    // slot and MatchingSlot share index i, which Utiliser relies on to find the
                    // name under a clicked cell.
                    slot[i] = nb;


                    txtDpObjet = nb.ToString();
                    UpdateTxt(MatchingSlot[i].position, txtDpObjet, nomObjet);


                    Debug.Log("item : " + nomObjet + (txtDpObjet).ToString() + "position slot : " + MatchingSlot[i].position);

                }
            }
            else
            {
                Debug.Log("Pas de consommable");
                // An empty list sets its own next cell back to 0.
                numLastSlot = 0;
            }
        }
        else if (typeInv == "Items")
        {
            // Same counting as the consumables branch, over the item list and its records.
            if (InventaireItems.Count > 0)
            {

                Debug.Log("Plus de 0 items'");


                Debug.Log("MatchingSlot.Count");


                for (int i = 0; i < MatchingSlotItems.Count; i++)
                {
                    Debug.Log(MatchingSlotItems[i].nomObj + " : " + MatchingSlotItems[i].position);


                    nomObjet = MatchingSlotItems[i].nomObj;
                    nb = 0;
                    for (int j = 0; j < InventaireItems.Count; j++)
                    {

                        if (InventaireItems[j] == nomObjet)
                        {
                            nb++;

                        }

                    }


                    slot[i] = nb;


                    txtDpObjet = nb.ToString();
                    UpdateTxt(MatchingSlotItems[i].position, txtDpObjet, nomObjet);


                    Debug.Log("item : " + nomObjet + (txtDpObjet).ToString() + "position slot : " + MatchingSlotItems[i].position);

                }
            }
            else
            {
                Debug.Log("Moins de 0 items");
                // As with consumables, an empty item list sets its next cell back to 0.
                numLastSlotItems = 0;
            }
        }
        else if (typeInv == "Sorts")
        {
            // Same counting again for spells.
            if (InventaireSorts.Count > 0)
            {

                Debug.Log("Plus de 0");


                for (int i = 0; i < MatchingSlotSorts.Count; i++)
                {
                    Debug.Log(MatchingSlotSorts[i].nomObj + " : " + MatchingSlotSorts[i].position);


                    nomObjet = MatchingSlotSorts[i].nomObj;
                    nb = 0;
                    for (int j = 0; j < InventaireSorts.Count; j++)
                    {

                        if (InventaireSorts[j] == nomObjet)
                        {
                            nb++;

                        }

                    }

                    slot[i] = nb;


                    txtDpObjet = nb.ToString();
                    UpdateTxt(MatchingSlotSorts[i].position, txtDpObjet, nomObjet);


                    Debug.Log("item : " + nomObjet + (txtDpObjet).ToString() + "position slot : " + MatchingSlotSorts[i].position);


                }
            }
            else
            {
                Debug.Log("Moins de 0");
                numLastSlotSorts = 0;
            }
        }
        // Enabled even for an empty or unknown category, so a blank panel still opens.
        GetComponent<Canvas>().enabled = true;

    }



    void Update()
    {
        // GetKey is true on every frame the key is held, so holding I, O or P redraws the category
        // on each of those frames.
        if (Input.GetKey(KeyCode.I))
        {
            afficher = true;
            typeInventaire = "Consommables";

            afficheInventaire(typeInventaire);

        }
        if (Input.GetKey(KeyCode.O))
        {
            afficher = true;

            typeInventaire = "Items";

            afficheInventaire(typeInventaire);

        }

        if (Input.GetKey(KeyCode.P))
        {
            afficher = true;

            typeInventaire = "Sorts";

            afficheInventaire(typeInventaire);

        }
        // Checked last, so holding C together with a category key ends the frame with the panel
        // hidden.
        if (Input.GetKey(KeyCode.C))
        {
            GetComponent<Canvas>().enabled = false;
            afficher = false;
        }

    }



    /// <summary>
    /// Draws one cell: a known name enables its icon (child 0) with its sprite, and the count text
    /// (child 1) is always shown. An unknown name leaves the icon as it was, which is hidden after
    /// reinitAff, so only the count appears. numSlot must be a valid child index of the panel.
    /// </summary>
    public void UpdateTxt(int numSlot, string txtNb, string objet = "")
    {

        Debug.Log("Test" + objet);

        if (objet == "pomme")
        {
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().enabled = true;

            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().sprite = pomme;

            Debug.Log(pomme);
        }
        if (objet == "banane")
        {
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().enabled = true;

            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().sprite = banane;
            Debug.Log(pomme);
        }
        if (objet == "raisin")
        {
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().enabled = true;

            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().sprite = raisin;
            Debug.Log(pomme);
        }

        if (objet == "pain")
        {
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().enabled = true;
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().sprite = pain;


        }

        if (objet == "poisson")
        {
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().enabled = true;
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().sprite = poisson;

        }

        if (objet == "epee1")
        {
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().enabled = true;
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().sprite = epee1;

        }

        if (objet == "armure1")
        {
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().enabled = true;
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().sprite = armure1;

        }

        if (objet == "potionBleu")
        {
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().enabled = true;
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().sprite = potionBleu;

        }

        if (objet == "potionVert")
        {
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().enabled = true;
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().sprite = potionVert;

        }

        if (objet == "gant1")
        {
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().enabled = true;
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().sprite = gant1;

        }

        if (objet == "shoes1")
        {
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().enabled = true;
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().sprite = shoes1;

        }

        if (objet == "bouclier1")
        {
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().enabled = true;
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().sprite = bouclier1;

        }

        if (objet == "casque1")
        {
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().enabled = true;
            P.transform.GetChild(numSlot).GetChild(0).GetComponent<Image>().sprite = casque1;

        }


        P.transform.GetChild(numSlot).GetChild(1).GetComponent<Text>().enabled = true;
        P.transform.GetChild(numSlot).GetChild(1).GetComponent<Text>().text = txtNb;

    }


    /// <summary>
    /// Appends one unit to a category. A name new to that category also gets a record at the
    /// category's next free cell, which then advances; a repeat only grows the per-unit list.
    /// Nothing is redrawn here. Example: the second pomme in Start is already present, so
    /// listeInventaire holds two pomme while MatchingSlot keeps one record at cell 0.
    /// </summary>
    public void AjouterObjet(string tagObj)
    {
        Debug.Log("Maintenant nous allons l'ajouter " + tagObj + " à l'inventaire");

        // Known names fix the category; any other name leaves typeInventaire as it was and lands
        // in the category set last, which is the only way shown here for anything to reach Sorts.
        if (tagObj == "pomme" || tagObj == "banane" || tagObj == "raisin" || tagObj == "pain" || tagObj == "poisson" || tagObj == "potionBleu" || tagObj == "potionVert")
        {
            typeInventaire = "Consommables";
        }
        else if (tagObj == "epee1" || tagObj == "armure1" || tagObj == "casque1" || tagObj == "gant1" || tagObj == "shoes1" || tagObj == "bouclier1")
        {
            typeInventaire = "Items";
        }

        if (typeInventaire == "Consommables")
        {

            // Checked before Add, since afterwards the name would always be found and no record
            // would be made.
            if (listeInventaire.Contains(tagObj))
            {
                Debug.Log("Cette objet existe déjà dans l'inventaire");
                listeInventaire.Add(tagObj);
            }
            else
            {
                Debug.Log("Cette objet et nouveau dans l'inventaire");
                listeInventaire.Add(tagObj);
                MatchingSlot.Add(new Matching(numLastSlot, tagObj));
                numLastSlot++;

            }
            Debug.Log("Il y a maintenant : " + listeInventaire.Count.ToString() + " objet dans l'inventaire CONSOMMABLE ");

        }
        else if (typeInventaire == "Items")
        {
            // Same steps for equipment items.
            if (InventaireItems.Contains(tagObj))
            {
                Debug.Log("Cette objet existe déjà dans l'inventaire");
                InventaireItems.Add(tagObj);
            }
            else
            {
                Debug.Log("Cette objet et nouveau dans l'inventaire");
                InventaireItems.Add(tagObj);

                MatchingSlotItems.Add(new Matching(numLastSlotItems, tagObj));
                numLastSlotItems++;
            }
            Debug.Log("Il y a maintenant : " + InventaireItems.Count.ToString() + " objet dans l'inventaire ITEMS ");
        }

        else if (typeInventaire == "Sorts")
        {
            // Same steps for spells.
            if (InventaireSorts.Contains(tagObj))
            {
                Debug.Log("Cette objet existe déjà dans l'inventaire");
                InventaireSorts.Add(tagObj);
            }
            else
            {
                Debug.Log("Cette objet et nouveau dans l'inventaire");
                InventaireSorts.Add(tagObj);

                MatchingSlotSorts.Add(new Matching(numLastSlotSorts, tagObj));
                numLastSlotSorts++;
            }
            Debug.Log("Il y a maintenant : " + InventaireSorts.Count.ToString() + " objet dans l'inventaire SORTS ");
        }

    }

    /// <summary>
    /// Linear search for a record whose name equals tO; an empty list gives false.
    /// </summary>
    public bool MatchingContains(List<Matching> lM, string tO)
    {
        for (int i = 0; i < lM.Count; i++)
        {

            if (lM[i].nomObj == tO)
            {
                return true;
            }
        }
        return false;
    }



    /// <summary>
    /// Removes one unit of a name from the category in typeInventaire, not the category the name
    /// belongs to. If it was the last unit, the name's record is removed, the remaining records are
    /// renumbered to their list indexes so cells stay contiguous, and the free-cell counter drops
    /// by one. The category is then redrawn, which also opens the panel. Example: with records
    /// pomme 0, poisson 1, pain 2, removing the only poisson leaves pomme 0, pain 1 and numLastSlot
    /// 2.
    /// </summary>
    public void suppObjet(string tagObj)
    {
        Debug.Log("Maintenant nous allons supprimet " + tagObj + " à l'inventaire");


        Debug.Log(typeInventaire);

        if (typeInventaire == "Consommables")
        {
            if (listeInventaire.Contains(tagObj))
            {
                Debug.Log("Cette objet existe dans l'inventaire");




                for (int i = 0; i < listeInventaire.Count; i++)
                {

                    if (listeInventaire[i] == tagObj)  // on cherche à supprimer le premier element corréspondant 
                    {

                        listeInventaire.RemoveAt(i);
                        break;
                    }
                }


                bool deletedSlot = false;
                // The record stays while any unit remains, so the cell keeps its place.
                if (listeInventaire.Contains(tagObj))
                {
                    Debug.Log("Il reste encore des objets de ce type dans l'inventaire");

                }
                else
                {
                    Debug.Log("Il n'y a plus d'objet de ce type dans l'inventaire, il faut donc MAJ Matching slots");





                    // Only the first record with this name is removed.
                    for (int i = 0; i < MatchingSlot.Count; i++)
                    {
                        if (!deletedSlot)
                        {
                            if (MatchingSlot[i].Contains(tagObj))
                            {
                                MatchingSlot.RemoveAt(i);
                                break;
                            }
                        }
                    }


                    // Closes the gap: every record after the removed one moves down one cell.
                    for (int i = 0; i < MatchingSlot.Count; i++)
                    {
                        MatchingSlot[i].position = i;

                    }

                    // Keeps the next new name going to the cell just after the last record.
                    numLastSlot--;
                }


            }
            else
            {
                // A missing name changes nothing, yet the category is still redrawn below.
                Debug.Log("Impossible cette objet n'existe pas dans l'inventaire");
            }
            afficheInventaire("Consommables");
            Debug.Log("Il y a maintenant : " + listeInventaire.Count.ToString() + " objet dans l'inventaire CONSOMMABLES");

        }
        else if (typeInventaire == "Items")
        {
            // Same removal steps for equipment items.
            if (InventaireItems.Contains(tagObj))
            {

                Debug.Log("test num Last Slot : " + numLastSlotItems.ToString());
                Debug.Log("Cette objet existe dans l'inventaire");




                for (int i = 0; i < InventaireItems.Count; i++)
                {

                    if (InventaireItems[i] == tagObj)  // on cherche à supprimer le premier element corréspondant 
                    {

                        InventaireItems.RemoveAt(i);
                        break;
                    }
                }


                bool deletedSlot = false;
                int longMatchingSlot = MatchingSlotItems.Count;
                if (InventaireItems.Contains(tagObj))
                {
                    Debug.Log("Il reste encore des objets de ce type dans l'inventaire");

                }
                else
                {
                    Debug.Log("Il n'y a plus d'objet de ce type dans l'inventaire, il faut donc MAJ Matching slots");






                    for (int i = 0; i < MatchingSlotItems.Count; i++)
                    {
                        if (!deletedSlot)
                        {
                            if (MatchingSlotItems[i].Contains(tagObj))
                            {
                                MatchingSlotItems.RemoveAt(i);
                                break;
                            }
                        }
                    }


                    for (int i = 0; i < MatchingSlotItems.Count; i++)
                    {
                        MatchingSlotItems[i].position = i;

                    }

                    numLastSlotItems = numLastSlotItems - 1;
                }

            }
            else
            {
                Debug.Log("Impossible cette objet n'existe pas dans l'inventaire");
            }
            afficheInventaire("Items");

            Debug.Log("Il y a maintenant : " + InventaireItems.Count.ToString() + " objet dans l'inventaire ITEMS");

        }
        else if (typeInventaire == "Sorts")
        {
            // Same removal steps for spells.
            if (InventaireSorts.Contains(tagObj))
            {
                Debug.Log("Cette objet existe dans l'inventaire");




                for (int i = 0; i < InventaireSorts.Count; i++)
                {

                    if (InventaireSorts[i] == tagObj)  // on cherche à supprimer le premier element corréspondant 
                    {

                        InventaireSorts.RemoveAt(i);
                        break;
                    }
                }


                bool deletedSlot = false;
                if (InventaireSorts.Contains(tagObj))
                {
                    Debug.Log("Il reste encore des objets de ce type dans l'inventaire");

                }
                else
                {
                    Debug.Log("Il n'y a plus d'objet de ce type dans l'inventaire, il faut donc MAJ Matching slots");






                    for (int i = 0; i < MatchingSlotSorts.Count; i++)
                    {
                        if (!deletedSlot)
                        {
                            if (MatchingSlotSorts[i].Contains(tagObj))
                            {
                                MatchingSlotSorts.RemoveAt(i);
                                break;
                            }
                        }
                    }


                    for (int i = 0; i < MatchingSlotSorts.Count; i++)
                    {
                        MatchingSlotSorts[i].position = i;

                    }

                    numLastSlotSorts--;
                }

            }
            else
            {
                Debug.Log("Impossible cette objet n'existe pas dans l'inventaire");
            }
            afficheInventaire("Sorts");

            Debug.Log("Il y a maintenant : " + InventaireSorts.Count.ToString() + " objet dans l'inventaire SORTs");
        }





    }


}
