using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Boutique : MonoBehaviour
{
    private bool afficher;
    public GameObject p_info;

    // Start is called before the first frame update
    void Start()
    {
        // The shop starts hidden; only toggleBoutique shows it.
        this.GetComponent<Canvas>().enabled = false;
        
    }

    public void toggleBoutique()
    {
        Canvas panel_boutique = GetComponent<Canvas>();
        // Flips the current state, so the same key both opens and closes the shop.
        panel_boutique.enabled  = !panel_boutique.enabled;
    }
    // Update is called once per frame
    void Update()
    {
        // GetKeyDown fires only on the frame the key is pressed, so holding M toggles the shop
        // once.
        if(Input.GetKeyDown(KeyCode.M))
        {
            toggleBoutique();
        }
    
    }
}
