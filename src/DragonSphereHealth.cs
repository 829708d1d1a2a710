using UnityEngine;

public class DragonSphereHealth : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The pickup is destroyed when a champion touches it, so the dragon can no longer reach it.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<Champion>() != null)
        {
            Debug.Log("Le player m'a ramassé avant le dragon");
            Destroy(this.gameObject);
        }
    }
}
