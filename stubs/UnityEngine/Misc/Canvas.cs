// Stand-in for Unity's Canvas and CanvasGroup: plain state read by the UI raycast and Selectable.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public sealed class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;

        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
    }
}
