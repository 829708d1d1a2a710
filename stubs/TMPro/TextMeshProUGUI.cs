// Stand-in for TextMesh Pro's TMP_Text and TextMeshProUGUI: text and colour only.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        [SerializeField] protected string m_text = "";

        public virtual string text { get { return m_text; } set { m_text = value ?? ""; } }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
