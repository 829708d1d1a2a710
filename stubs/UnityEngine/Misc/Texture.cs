// Stand-in for Unity's Texture, Texture2D (pixels kept in a Color[]) and Sprite.
namespace UnityEngine
{
    public class Texture : Object
    {
        protected int m_Width, m_Height;

        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }
    }

    public sealed class Texture2D : Texture
    {
        Color[] m_Pixels;

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) m_Pixels[y * m_Width + x] = color;
        }

        public Color GetPixel(int x, int y)
        {
            if (m_Pixels.Length == 0) return Color.clear;
            return m_Pixels[Mathf.Clamp(y, 0, m_Height - 1) * m_Width + Mathf.Clamp(x, 0, m_Width - 1)];
        }

        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
    }

    public sealed class Sprite : Object
    {
        Texture2D m_Texture;

        public Texture2D texture { get { return m_Texture; } }

        // Only the texture is kept. A placeholder: Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero) (then set its name).
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { m_Texture = texture };
        }
    }
}
