using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// Shows the gold of the object named "Player". It looks it up again every frame.
/// </summary>
public class UpdateGold : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Character player = GameObject.Find("Player").GetComponent<Character>();
        GetComponent<TextMeshProUGUI>().text = "Gold : " + player.getGold(); 
    }
}
