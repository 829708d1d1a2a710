/*
 * Uses one unit of the item in a clicked inventory cell, found by the sibling index of this
 * object's parent, so that parent must be a cell of the panel.
 */
using UnityEngine;

public class Utiliser : MonoBehaviour
{
    // Start is called before the first frame update

    private Inventaire InventaireScript;

    void Start()
    {
        InventaireScript = GameObject.Find("Inventaire").GetComponent<Inventaire>();
    }

    /// <summary>
    /// Decrements the cell's count, then asks suppObjet to remove the unit from the list and
    /// redraw, which recomputes slot from the lists. The name comes from the Matching list of the
    /// category last shown; a cell with a zero count, including an empty one, only logs.
    /// </summary>
    public void SelectionObjet()
    {
        Debug.Log("Utilisation de l'objet selectionné");

        var numSlot = transform.parent.GetSiblingIndex();
        Debug.Log(numSlot);
        Debug.Log("Avant script");
        Debug.Log(InventaireScript.slot[numSlot]);
        Debug.Log("Après script");

        if (InventaireScript.slot[numSlot] > 0 )
        {
            InventaireScript.slot[numSlot] = InventaireScript.slot[numSlot] - 1 ;
            Debug.Log(InventaireScript.slot[numSlot]);

            string nomObj = "";

            if (InventaireScript.typeInventaire == "Consommables")
            {
                nomObj = InventaireScript.MatchingSlot[numSlot].nomObj;
            }
            else if (InventaireScript.typeInventaire == "Items")
            {
                nomObj = InventaireScript.MatchingSlotItems[numSlot].nomObj;
            }
            else if (InventaireScript.typeInventaire == "Sorts")
            {
                nomObj = InventaireScript.MatchingSlotSorts[numSlot].nomObj;

            }

            InventaireScript.suppObjet(nomObj);
            
        }
        else
        {
            Debug.Log("Impossible");
        }

    }

    public void UpdateTxt()
    {

    }


    // Update is called once per frame
    void Update()
    {
      

    }
}
