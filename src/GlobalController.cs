/*
 * Handles mouse input for the camera: a right click starts a drag, and the scroll wheel axis goes
 * to Zoom on each frame, zero included.
 */
using DefaultNamespace;
using UnityEngine;

public class GlobalController : MonoBehaviour
{
    public CameraController cameraController;
    public LayerMask structureLayer;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            var mousePosition = Input.mousePosition;
            Ray ray = cameraController.camera.ScreenPointToRay(mousePosition);

            if (UITools.IsPointerOverUIElement())
            {
                return;
            }
        }
        
        else if (Input.GetMouseButtonDown(1))
        {
            cameraController.StartDrag();
        }
        // A left click over a UI element returns above, so zoom is skipped on that frame.
        float scrollWheel = Input.GetAxis("Mouse ScrollWheel");
        cameraController.Zoom(scrollWheel);
    }

    public void Enable()
    {
        transform.gameObject.SetActive(true);
    }

    public void Disable()
    {
        transform.gameObject.SetActive(false);
    }
}
