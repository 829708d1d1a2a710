using UnityEngine;

public class laucnhPro : MonoBehaviour
{
    [SerializeField]
    public Champion c;
    [SerializeField]
    public DragonIA d;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Uses the champion's skill on the dragon's position every frame.
        c.ASkill.UseIA(d.transform.position);
    }
}
