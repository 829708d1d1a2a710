// Stand-in for Unity's Canvas and CanvasGroup: plain state read by the UI raycast.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public sealed class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;
        public bool blocksRaycasts = true;

        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
    }
}
