using UnityEngine;

/// <summary>
/// Empty component; attaching it adds no behaviour.
/// </summary>
public class TestIA : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {   
    }
}
