// Stand-in for Unity's EventSystem: the current one and the UI raycast over the scene's Graphics (screen-space rects).
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static readonly List<EventSystem> s_Enabled = new List<EventSystem>();

        // The last enabled EventSystem that is still alive.
        public static EventSystem current
        {
            get
            {
                s_Enabled.RemoveAll(e => e == null);
                return s_Enabled.Count > 0 ? s_Enabled[s_Enabled.Count - 1] : null;
            }
            set
            {
                s_Enabled.Remove(value);
                if (value != null) s_Enabled.Add(value);
            }
        }

        void OnEnable() { current = this; }
        void OnDisable() { s_Enabled.Remove(this); }

        // Every active, enabled raycastTarget Graphic whose screen rect holds the position; topmost (higher sorting order, then later created) first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            var hits = new List<RaycastResult>();
            int depth = 0;
            foreach (GameObject go in Host.SceneObjects)
            {
                depth++;
                if (!go.activeInHierarchy) continue;
                foreach (Graphic g in go.GetComponents<Graphic>())
                {
                    if (!g.isActiveAndEnabled || !g.raycastTarget || !g.Raycast(eventData.position, null)) continue;
                    Canvas canvas = g.canvas;
                    hits.Add(new RaycastResult { gameObject = go, depth = depth, sortingOrder = canvas != null ? canvas.sortingOrder : 0 });
                }
            }
            hits.Sort((a, b) => a.sortingOrder != b.sortingOrder ? b.sortingOrder.CompareTo(a.sortingOrder) : b.depth.CompareTo(a.depth));
            raycastResults.AddRange(hits);
        }
    }
}
