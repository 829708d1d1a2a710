/*
 * Forwards zoom input to CameraRotation. After StartDrag, it feeds each frame's mouse movement to
 * CameraRotation as drag deltas until the right mouse button is released.
 */
using UnityEngine;
using System.Collections;
using BRIREVAN.Events;

public class CameraController : MonoBehaviour
{
    public CameraRotation cameraRotation;
    public Camera camera;

    private bool dragging;
    private Vector3 lastMouseDown;

    void Update()
    {
       
    }

    public void StartDrag()
    {
        StartCoroutine("DragCoroutine");
    }

    public void Zoom(float scroll)
    {
        cameraRotation.Zoom(scroll);
    }

    private IEnumerator DragCoroutine()
    {
        lastMouseDown = Input.mousePosition;

        // Deltas are measured from the previous frame's mouse position, so rotation follows
        // relative motion; the loop ends on the frame the right button goes up.
        while(!Input.GetMouseButtonUp(1))
        {
            Vector3 diff = Input.mousePosition - lastMouseDown;

            cameraRotation.Drag(diff.x, diff.y);

            lastMouseDown = Input.mousePosition;
            
            yield return null;
        }
    }
}
