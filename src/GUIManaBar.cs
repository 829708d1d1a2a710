using UnityEngine;

/// <summary>
/// World-space mana bar turned to face the main camera.
/// </summary>
public class GUIManaBar : MonoBehaviour
{
    [SerializeField]
    private Character character;

    [SerializeField]
    private bool fix = false;

    private UnityEngine.UI.Image fill;
    // Start is called before the first frame update
    void Start()
    {
        if(character == null){
            // Without an assigned character, the nearest Character among the parents is used.
            character = GetComponentInParent<Character>();
        }
        // Expects the fill Image on the second child.
        fill = transform.GetChild(1).GetComponent<UnityEngine.UI.Image>();

    }

    // Update is called once per frame
    void Update()
    {
        // Mana ratio clamped to 0..1.
        fill.fillAmount = Mathf.Clamp01(character.getPm()/(character.getPmax()*1f));
    }

    void LateUpdate(){
        
        if(Camera.main == null) { return; }
        transform.LookAt(Camera.main.transform);
    }
}
