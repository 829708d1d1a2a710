/*
 * Each frame, casts a ray from obj toward the player's champion and, if the first thing hit is not
 * named with "Abri", spins obj around this object's position and skips the rest of the frame.
 */
using UnityEngine;

public class DragonAbri : MonoBehaviour
{
    public Champion c;

    [SerializeField]
    public GameObject obj;

    private void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Reread every frame, so a champion given to setChampion lasts only until the next Update.
        c = Player.Instance.champion;

        if (c != null)
        {
            Vector3 v = c.transform.position - obj.transform.position;

            RaycastHit hit;
            if (Physics.Raycast(obj.transform.position, v, out hit, Mathf.Infinity))
            {
                if (!hit.collider.gameObject.name.Contains("Abri"))
                {
                    // 180 times deltaTime gives half a turn per second about the vertical axis.
                    obj.transform.RotateAround(transform.position, Vector3.up, 180 * Time.deltaTime);
                    return;
                }


            }
            else
            {
                
                Debug.DrawRay(obj.transform.position, v * 10, Color.green);
            }



        }
    }

    public void setChampion(Champion c)
    {
        this.c = c;
    }

}
