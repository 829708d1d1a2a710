// Stand-in for Unity's Material, Renderer, MeshRenderer, MeshFilter, Mesh, RenderSettings and Gizmos (nothing is drawn).
namespace UnityEngine
{
    public class Material : Object
    {
        Color m_Color = Color.white;
        [EngineLink] internal Renderer m_Owner;

        internal Material() { }

        public Material(Material source)
        {
            m_Color = source.m_Color;
            name = source.name;
        }

        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class Renderer : Component
    {
        Material m_Material;

        // The renderer's own copy of its shared material, made on first use (clones share nothing with their original).
        public Material material
        {
            get
            {
                if (m_Material == null || m_Material.m_Owner != this)
                {
                    m_Material = m_Material == null ? new Material() : new Material(m_Material) { name = m_Material.name + " (Instance)" };
                    m_Material.m_Owner = this;
                }
                return m_Material;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public sealed class MeshFilter : Component
    {
        Mesh m_Mesh;

        // The filter's own copy of its shared mesh, made on first use.
        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null || m_Mesh.m_Owner != this)
                {
                    m_Mesh = m_Mesh == null ? new Mesh() : m_Mesh.Copy();
                    m_Mesh.m_Owner = this;
                }
                return m_Mesh;
            }
            set
            {
                m_Mesh = value;
                if (value != null) value.m_Owner = this;
            }
        }
    }

    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        int[] m_Triangles = new int[0];
        [EngineLink] internal MeshFilter m_Owner;

        // Arrays are copied in and out, as Unity does.
        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }
        public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = value == null ? new int[0] : (int[])value.Clone(); } }

        // Normals are not kept: nothing reads them.
        public void RecalculateNormals() { }

        internal Mesh Copy()
        {
            return new Mesh { name = name + " Instance", m_Vertices = m_Vertices, m_Triangles = m_Triangles };
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}
