using UnityEngine;

/// <summary>
/// Shows one menu canvas at a time, numbered as GameManager.MenuCallBack numbers them:
/// 0 main, 1 level choice, 2 pause, 3 game over, 4 end, 5 tips.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public AudioSource audioSource;

    public Canvas[] canvases;

    public void InitGMInCanvas(GameManager gameManager)
    {
        foreach (MenuButtonController controller in GetComponentsInChildren<MenuButtonController>(true))
        {
            controller.MenuInit(gameManager);
        }
    }

    public void SwitchCanvas(int index)
    {
        for (int i = 0; i < canvases.Length; i++)
        {
            canvases[i].gameObject.SetActive(i == index);
        }
    }

    public void Enable(int index)
    {
        gameObject.SetActive(true);
        SwitchCanvas(index);
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }
}
