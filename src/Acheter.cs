/*
 * Sells thirteen shop items. Each onSelect handler records one item: its 1-based number, its
 * inventory name and an "I" or "C" tag. The handler then shows the item's description on the
 * "Info" canvas and sets the first button there as clickable or not, depending on whether the
 * money in the "Stats" Statistiques covers the price in listePrix. AcheterObjet buys whatever the
 * last handler recorded: it checks the money again, hands the name to the Inventaire component and
 * subtracts the price. A handler must run before AcheterObjet, because the selection lives only in
 * the shared fields. Start must run first, because every money check goes through the stats
 * reference it fills in.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

/// <summary>
/// All scene lookups use GameObject.Find by name, which only finds active objects, so the scene
/// must hold active objects named "Inventaire", "Stats" and "Info". If one is missing, Find returns
/// null and the next member access throws.
/// </summary>
public class Acheter : MonoBehaviour
{
    /// <summary>
    /// Inventory component of the "Inventaire" object, filled in Start; AcheterObjet passes it the
    /// selected item's name.
    /// </summary>
    private Inventaire InventaireScript;
    /// <summary>
    /// Text of the third Text found under "Stats", copied once in Start and only logged. Later
    /// purchases change stats.money, not this string.
    /// </summary>
    private string Money;
    private Statistiques stats;
    /// <summary>
    /// The money of the "Stats" panel, read and written through its Statistiques.
    /// </summary>
    private int money { get { return stats.money; } set { stats.money = value; } }
    /// <summary>
    /// Prices are indexed by numObj - 1, so the order must match the numbers 1 to 13 set in the
    /// onSelect handlers, and each price is the one written into that handler's info text.
    /// </summary>
    int[] listePrix = {250, 250, 250, 250, 250, 250, 250, 150, 200, 200, 175, 300, 300}; //Liste de prix des obj
    Boolean test;
    /// <summary>
    /// 1-based number of the selected item: 1 to 13 once any onSelect handler has run, and 0 until
    /// then.
    /// </summary>
    int numObj;
    /// <summary>
    /// Inventory name of the selected item, passed to AjouterObjet; null until a handler runs.
    /// </summary>
    String nomObj;
    /// <summary>
    /// Set to "I" by the first six handlers and to "C" by the other seven; empty after Start.
    /// </summary>
    String typeInv;

    // Start is called before the first frame update
    void Start()
    {
        // If "Inventaire" is missing, this line throws and Start stops here, so stats below is
        // never set and every later money check fails with a null reference.
        InventaireScript = GameObject.Find("Inventaire").GetComponent<Inventaire>();
        // Index 2 takes the third active Text under "Stats" in hierarchy order; with fewer than
        // three, this throws IndexOutOfRangeException.
        Money = GameObject.Find("Stats").GetComponentsInChildren<Text>()[2].text;
        // The purchase checks compare against the money of this panel; each purchase takes its
        // price off it.
        stats = GameObject.Find("Stats").GetComponent<Statistiques>();
        Debug.Log("Le joueur a : ");
        Debug.Log(Money);
        numObj = 0; //Pour ne pas prendre en compte 0

        typeInv = "";

        Debug.Log("TOUT a false");
    }

    /// <summary>
    /// Buys the item recorded by the last onSelect call. When the money falls short, it returns
    /// without any change and without any message to the player.
    /// </summary>
    public void AcheterObjet(string obj)
    {
        // nomObj stays set after quit hides the panel, so a later call still buys that last
        // selected item.
        Debug.Log("Acheter " + nomObj);
        // numObj is 1-based, so the price sits at numObj - 1; with numObj 7 this reads
        // listePrix[6], which is 250. If no item was selected since Start, numObj is 0 and the
        // index -1 throws.
        if(money >= listePrix[numObj - 1]) //si le joueur a assez d'argent
        {
            // The item is added before the price is taken off, so if AjouterObjet throws, the
            // money stays as it was.
            InventaireScript.AjouterObjet(nomObj);
            // The handler checked money only at selection time, so the button stays enabled after
            // a purchase. With money 300 and price 250, a first click leaves 50; a second click
            // fails the check above and buys nothing. The success line is appended rather than
            // set, so each further purchase adds another line until the next handler rewrites the
            // text.
            money -= listePrix[numObj - 1];
        
            //Infos joueur
        
            GameObject.Find("Info").GetComponentsInChildren<Text>()[0].text = GameObject.Find("Info").GetComponentsInChildren<Text>()[0].text + "\n ACHAT EFFECTUÉ AVEC SUCCÈS";
           
        }
    }

    public void quit() //Pour pas utiliser l'autre script
    {
        // Only the Canvas component is disabled, not the GameObject, so GameObject.Find("Info") in
        // the handlers still finds the panel. numObj, nomObj and the button state stay as they
        // were.
        GameObject.Find("Info").GetComponent<Canvas>().enabled = false;
    }

    /// <summary>
    /// Every onSelect handler follows the same steps. It shows the Info canvas, records the item,
    /// writes the description into the first Text under Info, then sets the first Button's
    /// interactable state and label from the money check.
    /// </summary>
    public void onSelectArmure()
    {
        Debug.Log("On select armure");
        GameObject.Find("Info").GetComponent<Canvas>().enabled = true;
        numObj = 1;
        typeInv = "I";
        nomObj = "armure1";
        //Infos objet
        
        GameObject.Find("Info").GetComponentsInChildren<Text>()[0].text = "Armure lvl 1 \n Prix : 250 \n Protection : + 50";

         // Example: money 500 and price 250, so the button is enabled. In the other handlers this
         // decides whether the button can be clicked; AcheterObjet checks again on its own.
         if(money >= listePrix[numObj - 1])
        {
            //Acheter
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = true; 
            Debug.Log("Vous pouvez acheter"); 
            // GetComponentInChildren on the button returns the first Text on the button or its
            // children, which is where the label sentence goes.
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous pouvez acheter en cliquant sur l'objet";

        }else{
           // With money 200 against price 250, this branch runs; only the first Button under Info
           // is changed.
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = false;
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous ne pouvez pas l'acheter";
           Debug.Log("Vous ne pouvez pas acheter"); 
        }
    }

    public void onSelectShoes()
    {
        Debug.Log("On select armure");
        GameObject.Find("Info").GetComponent<Canvas>().enabled = true;
        // numObj 2 reads listePrix[1], which is 250.
        numObj = 2;
        nomObj = "shoes1";
        typeInv = "I";
        
        //Infos objet
        GameObject.Find("Info").GetComponentsInChildren<Text>()[0].text = " Chaussures lvl 1 \n Prix : 250 \n Protection : + 50";

        // The test is >=, so money exactly equal to the price is enough to enable the button.
        if(money >= listePrix[numObj - 1])
        {
            //Acheter
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = true; 
            Debug.Log("Vous pouvez acheter"); 
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous pouvez acheter en cliquant sur l'objet";

        }else{
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = false;
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous ne pouvez pas l'acheter";
           Debug.Log("Vous ne pouvez pas acheter"); 
        }
    }

    public void onSelectGants()
    {
        Debug.Log("On select armure");
        GameObject.Find("Info").GetComponent<Canvas>().enabled = true;
        // numObj 3 reads listePrix[2], 250, like every lvl 1 equipment item from 1 to 6.
        numObj = 3;
        nomObj = "gant1";
        typeInv = "I";
        //Infos objet
        GameObject.Find("Info").GetComponentsInChildren<Text>()[0].text = " Gants lvl 1 \n Prix : 250 \n Protection : + 50";

        if(money >= listePrix[numObj - 1])
        {
            //Acheter
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = true; 
            Debug.Log("Vous pouvez acheter"); 
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous pouvez acheter en cliquant sur l'objet";

        }else{
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = false;
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous ne pouvez pas l'acheter";
           Debug.Log("Vous ne pouvez pas acheter"); 
        }
    }

    public void onSelectCasque()
    {
        Debug.Log("On select armure");
        GameObject.Find("Info").GetComponent<Canvas>().enabled = true;
        // numObj 4 reads listePrix[3], 250.
        numObj = 4;
        typeInv = "I";
        nomObj = "casque1";
        //Infos objet
        GameObject.Find("Info").GetComponentsInChildren<Text>()[0].text = " Casque lvl 1 \n Prix : 250 \n Protection : + 50";
        
        if(money >= listePrix[numObj - 1])
        {
            //Acheter
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = true; 
            Debug.Log("Vous pouvez acheter"); 
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous pouvez acheter en cliquant sur l'objet";

        }else{
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = false;
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous ne pouvez pas l'acheter";
           Debug.Log("Vous ne pouvez pas acheter"); 
        }
    }

    public void onSelectBouclier()
    {
        Debug.Log("On select armure");
        GameObject.Find("Info").GetComponent<Canvas>().enabled = true;
        // numObj 5 reads listePrix[4], 250.
        numObj = 5;
        typeInv = "I";
        nomObj = "bouclier1";
        //Infos objet
        GameObject.Find("Info").GetComponentsInChildren<Text>()[0].text = " Bouclier lvl 1 \n Prix : 250 \n Protection : + 50";

        if(money >= listePrix[numObj - 1])
        {
            //Acheter
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = true; 
            Debug.Log("Vous pouvez acheter"); 
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous pouvez acheter en cliquant sur l'objet";

        }else{
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = false;
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous ne pouvez pas l'acheter";
           Debug.Log("Vous ne pouvez pas acheter"); 
        }
    }

    public void onSelectEpee()
    {
        Debug.Log("On select armure");
        GameObject.Find("Info").GetComponent<Canvas>().enabled = true;
        // Index 6 - 1 = 5 gives price 250.
        numObj = 6;
        typeInv = "I";
        nomObj = "epee1";
        //Infos objet
        GameObject.Find("Info").GetComponentsInChildren<Text>()[0].text = " Epee lvl 1 \n Prix : 250 \n Protection : + 50";

        if(money >= listePrix[numObj - 1])
        {
            //Acheter
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = true; 
            Debug.Log("Vous pouvez acheter"); 
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous pouvez acheter en cliquant sur l'objet";

        }else{
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = false;
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous ne pouvez pas l'acheter";
           Debug.Log("Vous ne pouvez pas acheter"); 
        }
    }

    public void onSelectPomme()
    {
        Debug.Log("On select armure");
        GameObject.Find("Info").GetComponent<Canvas>().enabled = true;
        numObj = 7;
        // Consumables from here on are tagged "C".
        typeInv = "C";
        nomObj = "pomme";
        //Infos objet
        GameObject.Find("Info").GetComponentsInChildren<Text>()[0].text = " Pomme \n Prix : 250 \n Mana : + 50";
        
        if(money >= listePrix[numObj - 1])
        {
            //Acheter
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = true; 
            Debug.Log("Vous pouvez acheter"); 
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous pouvez acheter en cliquant sur l'objet";

        }else{
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = false;
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous ne pouvez pas l'acheter";
           Debug.Log("Vous ne pouvez pas acheter"); 
        }
    }

    public void onSelectBanane()
    {
        Debug.Log("On select armure");
        GameObject.Find("Info").GetComponent<Canvas>().enabled = true;
        // numObj 8 reads listePrix[7], 150, the lowest price. Money 150 enables the button and
        // money 149 disables it.
        numObj = 8;
        typeInv = "C";
        nomObj = "banane"; 
        //Infos objet
        GameObject.Find("Info").GetComponentsInChildren<Text>()[0].text = " Banane \n Prix : 150 \n Mana : + 50";

        if(money >= listePrix[numObj - 1])
        {
            //Acheter
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = true; 
            Debug.Log("Vous pouvez acheter"); 
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous pouvez acheter en cliquant sur l'objet";

        }else{
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = false;
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous ne pouvez pas l'acheter";
           Debug.Log("Vous ne pouvez pas acheter"); 
        }
    }

    public void onSelectRaisin()
    {
        Debug.Log("On select armure");
        GameObject.Find("Info").GetComponent<Canvas>().enabled = true;
        numObj = 9;
        typeInv = "C";
        // Unlike the other handlers, the text below is reached through GetComponentInChildren on
        // the first Text. Unity checks the component's own GameObject first, so this writes to
        // that same Text.
        nomObj = "raisin";
        //Infos objet
        GameObject.Find("Info").GetComponentsInChildren<Text>()[0].GetComponentInChildren<Text>().text = " Raisins \n Prix : 200 \n Mana : + 50";

        if(money >= listePrix[numObj - 1])
        {
            //Acheter
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = true; 
            Debug.Log("Vous pouvez acheter"); 
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous pouvez acheter en cliquant sur l'objet";

        }else{
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = false;
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous ne pouvez pas l'acheter";
           Debug.Log("Vous ne pouvez pas acheter"); 
        }
    }

    public void onSelectPoisson()
    {
        Debug.Log("On select armure");
        GameObject.Find("Info").GetComponent<Canvas>().enabled = true;
        // numObj 10 reads listePrix[9], 200, the same price as raisin at index 8.
        numObj = 10;
        typeInv = "C";
        nomObj = "poisson";
        //Infos objet
        GameObject.Find("Info").GetComponentsInChildren<Text>()[0].text = " Poisson \n Prix : 200 \n Mana : + 50";

        if(money >= listePrix[numObj - 1])
        {
            //Acheter
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = true; 
            Debug.Log("Vous pouvez acheter"); 
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous pouvez acheter en cliquant sur l'objet";

        }else{
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = false;
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous ne pouvez pas l'acheter";
           Debug.Log("Vous ne pouvez pas acheter"); 
        }
    }

    public void onSelectPain()
    {
        Debug.Log("On select armure");
        GameObject.Find("Info").GetComponent<Canvas>().enabled = true;
        // numObj 11 reads listePrix[10], 175.
        numObj = 11;
        typeInv = "C";
        nomObj = "pain";
        //Infos objet
        GameObject.Find("Info").GetComponentsInChildren<Text>()[0].text = " Pain \n Prix : 175 \n Mana : + 50";

        if(money >= listePrix[numObj - 1])
        {
            //Acheter
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = true; 
            Debug.Log("Vous pouvez acheter"); 
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous pouvez acheter en cliquant sur l'objet";

        }else{
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = false;
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous ne pouvez pas l'acheter";
           Debug.Log("Vous ne pouvez pas acheter"); 
        }
    }

    public void onSelectPotionBleu()
    {
        Debug.Log("On select armure");
        GameObject.Find("Info").GetComponent<Canvas>().enabled = true;
        // numObj 12 reads listePrix[11], 300. The description calls this item Potion viz, while
        // its inventory name is potionBleu.
        numObj = 12;
        typeInv = "C";
        nomObj = "potionBleu";
        //Infos objet
        GameObject.Find("Info").GetComponentsInChildren<Text>()[0].text = "Potion viz \n Prix : 300 \n Mana : + 50";

        if(money >= listePrix[numObj - 1])
        {
            //Acheter
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = true; 
            Debug.Log("Vous pouvez acheter"); 
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous pouvez acheter en cliquant sur l'objet";

        }else{
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = false;
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous ne pouvez pas l'acheter";
           Debug.Log("Vous ne pouvez pas acheter"); 
        }
    }

    public void onSelectPotionVert()
    {
        Debug.Log("On select armure");
        GameObject.Find("Info").GetComponent<Canvas>().enabled = true;
        // Number 13 reads listePrix[12], the last entry. A handler with a higher number would
        // throw IndexOutOfRangeException on the check below unless the array grows with it.
        numObj = 13;
        typeInv = "C";
        nomObj = "potionVert";
        //Infos objet
        GameObject.Find("Info").GetComponentsInChildren<Text>()[0].text = " Potion mana \n Prix : 300 \n Mana : + 50";
        
        // Same check as the other handlers. With money 299 the button is disabled, and with 300 it
        // is enabled.
        if(money >= listePrix[numObj - 1])
        {
            //Acheter
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = true; 
            Debug.Log("Vous pouvez acheter"); 
            GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous pouvez acheter en cliquant sur l'objet";

        }else{
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].interactable = false;
           GameObject.Find("Info").GetComponentsInChildren<Button>()[0].GetComponentInChildren<Text>().text = "Vous ne pouvez pas l'acheter";
           Debug.Log("Vous ne pouvez pas acheter"); 
        }
    }
    // Update is called once per frame
    void Update()
    {
       
    }
}
