// Stand-in for Unity's UnityEngine.UI.Graphic, Image and Text: plain state, a screen-rect raycast, Text.preferredHeight from its lines.
using System;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual bool raycastTarget { get { return m_RaycastTarget; } }

        // A UI object has a RectTransform (Unity requires one); a plain Transform is turned into one on first use.
        public RectTransform rectTransform
        {
            get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); }
        }

        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }

        // Screen rect = the RectTransform's world x, y (screen pixels, as on an overlay canvas) plus its rect;
        // hidden by a disabled Canvas or a non-blocking CanvasGroup above it.
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            RectTransform rt = rectTransform;
            Vector3 p = rt.position;
            Rect r = rt.rect;
            if (!new Rect(p.x + r.x, p.y + r.y, r.width, r.height).Contains(sp)) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                foreach (Canvas c in t.GetComponents<Canvas>())
                    if (!c.enabled) return false;
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.blocksRaycasts) return false;
            }
            return true;
        }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] int m_FontSize = 14;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }

        // Lines (split on '\n', words wrapped at about rect width / (fontSize / 2) characters) times a line height of 1.15 fontSize.
        public virtual float preferredHeight
        {
            get
            {
                if (string.IsNullOrEmpty(m_Text)) return 0f;
                float width = rectTransform.rect.width;
                int perLine = width > 0f ? Math.Max(1, (int)(width / (m_FontSize * 0.5f))) : int.MaxValue;
                int lines = 0;
                foreach (string line in m_Text.Split('\n'))
                {
                    int count = 1, column = 0;
                    foreach (string word in line.Split(' '))
                    {
                        if (column > 0 && column + 1 + word.Length > perLine)
                        {
                            count++;
                            column = 0;
                        }
                        column += (column > 0 ? 1 : 0) + word.Length;
                        for (; column > perLine; column -= perLine) count++;
                    }
                    lines += count;
                }
                return lines * m_FontSize * 1.15f;
            }
        }
    }
}
