/*
 * At start, builds a new GameObject carrying a Rigidbody, MeshFilter, BoxCollider and
 * MeshRenderer, so it is subject to physics; test only writes a log line.
 */
using UnityEngine;

public class afficherItems : MonoBehaviour
{
    void Start()
    {
        GameObject customGameObject = new GameObject("Cool GameObject made from Code");
        customGameObject.AddComponent<Rigidbody>();
        customGameObject.AddComponent<MeshFilter>();
        customGameObject.AddComponent<BoxCollider>();
        customGameObject.AddComponent<MeshRenderer>();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void test(){
        Debug.Log("Test");
    }
}
