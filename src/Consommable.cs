using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Empty MonoBehaviour with no behaviour yet.
/// </summary>
public class Consommable : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
