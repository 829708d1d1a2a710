using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Only finds the parent DragonIA and has no trigger handling.
/// </summary>
public class CloseTrigger : MonoBehaviour
{

    private DragonIA dragon;

    // Start is called before the first frame update
    void Start()
    {
        dragon = this.gameObject.GetComponentInParent<DragonIA>();
        if(!dragon){Debug.Log("[ERROR] : Impossible de trouver le script du dragon !");}

    }

    // Update is called once per frame
    void Update()
    {

    }
}
