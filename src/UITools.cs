using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public static class UITools
{
    // Returns 'true' if we touched or hovering on Unity UI element.
    public static bool IsPointerOverUIElement()
    {
        return IsPointerOverUIElement(GetEventSystemRaycastResults());
    }

    // Returns 'true' if we touched or hovering on Unity UI element.
    static bool IsPointerOverUIElement(List<RaycastResult> eventSystemRaysastResults)
    {
        // Counts only hits on the layer named "UI"; no hits returns false.
        for (int index = 0; index < eventSystemRaysastResults.Count; index++)
        {
            RaycastResult curRaysastResult = eventSystemRaysastResults[index];
            // player raised interaction on top of an interactive layer (and not hidden behind another layer)
            if (curRaysastResult.gameObject.layer == LayerMask.NameToLayer("UI"))
            {
                return true;
            }
        }

        return false;
    }

    // Gets all event system raycast results of current mouse or touch position.
    static List<RaycastResult> GetEventSystemRaycastResults()
    {
        // Builds a temporary pointer event at the mouse position and collects hits from every
        // raycaster; needs an active EventSystem.
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = Input.mousePosition;
        List<RaycastResult> raysastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, raysastResults);
        return raysastResults;
    }
}
