/*
 * Moves an index through one menu's fixed range with the up and down buttons. On submit or after
 * clickSubmit, it sends the index and menuIndex to the game manager's MenuCallBack. MenuInit must
 * run first, because it picks the range from menuIndex: for example, menu 1 covers 4 to 8 and
 * starts at 4. Update wraps the index at both ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuButtonController : MonoBehaviour
{
    public GameManager gameManager;

    public int index;

    [SerializeField]
    private bool keyDown;

    [SerializeField]
    private int menuIndex;

    private int minIndex;

    private int maxIndex;

    private bool clickS;
        
    public void MenuInit(GameManager gameManager)
    {
        this.gameManager = gameManager;
        clickS = false;
        // Indices are global across menus, so each menu owns its own slice. A menuIndex above 5
        // leaves index, minIndex and maxIndex unchanged.
        if (menuIndex == 0)
        {
            index = 0;
            minIndex = 0;
            maxIndex = 3;
        }
        else if (menuIndex == 1)
        {
            index = 4;
            minIndex = 4;
            maxIndex = 8;
        }
        else if (menuIndex == 2)
        {
            index = 9;
            minIndex = 9;
            maxIndex = 11;
        }
        else if (menuIndex == 3)
        {
            index = 12;
            minIndex = 12;
            maxIndex = 13;
        }
        else if (menuIndex == 4)
        {
            index = 14;
            minIndex = 14;
            maxIndex = 15;
        }
        else if (menuIndex == 5)
        {
            index = 16;
            minIndex = 16;
            maxIndex = 16;
        }
    }

    public void clickSubmit()
    {
        clickS = true;
    }
    
    private void Update()
    {
        if (Input.GetButtonDown("VerticalDown"))
        {
            // keyDown allows only one step until a later frame reaches the final branch and clears
            // it. Moving down from 8 in menu 1 wraps to 4.
            if (!keyDown)
            {
                if (index < maxIndex)
                {
                    index += 1;
                }
                else
                {
                    index = minIndex;
                }
            }

            keyDown = true;
        }
        else if (Input.GetButtonDown("VerticalUp"))
        {
            if (!keyDown)
            {
                if (index > minIndex)
                {
                    index -= 1;
                }
                else
                {
                    index = maxIndex;
                }
            }
        }
        else if (Input.GetButtonDown("Submit") || clickS)
        {
            // Cleared first, so one clickSubmit triggers only one callback.
            clickS = false;
            ExecuteEvents.Execute<IGameManagerMessageTarget>(gameManager.gameObject, null,
                (x, y) => x.MenuCallBack(index, menuIndex));
        }
        else
        { 
            if (Input.GetMouseButtonDown(0)){
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // A raycast with zero direction returns the collider at the cursor point, if there
                // is one.
                RaycastHit2D hit = Physics2D.Raycast(new Vector2(mousePos.x, mousePos.y), Vector2.zero); 
                if( hit.collider != null )
                {
                    Debug.Log(hit.collider.gameObject.name);
                    if (hit.collider.attachedRigidbody != null)
                    {
                        hit.collider.attachedRigidbody.AddForce(Vector2.up);
                    }

                }
            }
            else
            {
                // Reached only in frames with none of the buttons above and no left click, and it
                // re-enables stepping.
                keyDown = false;
            }
        }
    }
}
