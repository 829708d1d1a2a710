/*
 * Lets the player pick up this object. Each frame the distance to the player decides whether the
 * pickup prompt shows, and holding R within 100 units hands the object's tag to the inventory,
 * hides the prompt and destroys the object.
 */
using UnityEngine;

public class RamasserObjet : MonoBehaviour
{
    public Transform player;
    public bool isNear;
    private float distance;
    public Canvas nearObjectTxt;

    private Inventaire InventaireScript;
    public float throwForce = 10;

    // Start is called before the first frame update
    void Start()
    {
        InventaireScript = GameObject.Find("Inventaire").GetComponent<Inventaire>();
    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(gameObject.transform.position, player.position);

        if (distance <= 100)
        {
            isNear = true;
            nearObjectTxt.GetComponent<Canvas>().enabled = true;
        }
        else
        {
            isNear = false;
            nearObjectTxt.GetComponent<Canvas>().enabled = false;
        }

        if (isNear == true && Input.GetKey(KeyCode.R))
        {
            Debug.Log("Vous venez de ramassez un objet : " + gameObject.tag);

            // The tag serves as the item name, so it must be one AjouterObjet knows, such as pomme
            // or epee1, to land in a fixed category.
            InventaireScript.AjouterObjet(gameObject.tag);

            nearObjectTxt.GetComponent<Canvas>().enabled = false;

            Destroy(gameObject);
        }

    }
}
