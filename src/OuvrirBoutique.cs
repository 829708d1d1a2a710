/*
 * Shows a shop prompt canvas whenever the player is within 100 world units of this object and
 * hides it otherwise, checked every frame. Pressing B nearby hides the prompt for that frame only,
 * since the next frame's distance check enables it again.
 */
using UnityEngine;

public class OuvrirBoutique : MonoBehaviour
{
    public Transform player;
    public bool isNear;
    private float distance;
    public Canvas nearBoutiqueTxt;

    private Boutique BoutiqueScript;
    // Start is called before the first frame update
    void Start()
    {
        BoutiqueScript = GameObject.Find("Boutique").GetComponent<Boutique>();
    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(gameObject.transform.position, player.position);

        if (distance <= 100)
        {
            isNear = true;
            nearBoutiqueTxt.GetComponent<Canvas>().enabled = true;
        }
        else
        {
            isNear = false;
            nearBoutiqueTxt.GetComponent<Canvas>().enabled = false;
        }

        if (isNear == true && Input.GetKey(KeyCode.B))
        {
            nearBoutiqueTxt.GetComponent<Canvas>().enabled = false;
        }

    }


}
