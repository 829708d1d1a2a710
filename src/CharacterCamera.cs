using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps the camera above and behind the target at a fixed offset, looking at it.
/// </summary>
public class CharacterCamera : MonoBehaviour
{

    [SerializeField]
    private GameObject m_cible;
    [SerializeField]
    public int hauteur = 0;
    [SerializeField]
    public int recul = 0;

    // Start is called before the first frame update
    void Start()
    {
        // Zero means unset. The defaults are 50 up and 15 back along -z.
        if(hauteur == 0){hauteur = 50;}
        if(recul == 0){recul = 15;}
    }

    // Update is called once per frame
    void Update()
    {
        if(m_cible != null){
            Vector3 pos = m_cible.transform.position;
            transform.position = new Vector3(pos.x, pos.y+hauteur, pos.z-recul);
            transform.LookAt(m_cible.transform);
        }
    }

    public void setCible(GameObject cible) { m_cible = cible; }
}
