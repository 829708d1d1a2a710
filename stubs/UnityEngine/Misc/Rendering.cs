// Stand-in for Unity's Shader, Material, Renderer, MeshRenderer, MeshFilter, Mesh, RenderSettings and Gizmos (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        Shader m_Shader;
        Color m_Color = Color.white;
        Texture m_MainTexture;
        [EngineLink] internal Renderer m_Owner;

        public Material(Shader shader) { m_Shader = shader; }

        public Material(Material source)
        {
            m_Shader = source.m_Shader;
            m_Color = source.m_Color;
            m_MainTexture = source.m_MainTexture;
            name = source.name;
        }

        public Shader shader { get { return m_Shader; } set { m_Shader = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
        public Texture mainTexture { get { return m_MainTexture; } set { m_MainTexture = value; } }
    }

    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material m_Material;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public Material sharedMaterial { get { return m_Material; } set { m_Material = value; } }

        // The renderer's own copy of its shared material, made on first use (clones share nothing with their original).
        public Material material
        {
            get
            {
                if (m_Material == null || m_Material.m_Owner != this)
                {
                    m_Material = m_Material == null ? new Material((Shader)null) : new Material(m_Material) { name = m_Material.name + " (Instance)" };
                    m_Material.m_Owner = this;
                }
                return m_Material;
            }
            set
            {
                m_Material = value;
                if (value != null) value.m_Owner = this;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public sealed class MeshFilter : Component
    {
        Mesh m_Mesh;

        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }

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
        Vector3[] m_Vertices = new Vector3[0], m_Normals = new Vector3[0];
        Vector2[] m_Uv = new Vector2[0];
        int[] m_Triangles = new int[0];
        Bounds m_Bounds;
        [EngineLink] internal MeshFilter m_Owner;

        // Arrays are copied in and out, as Unity does; setting vertices recalculates the bounds.
        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); RecalculateBounds(); }
        }
        public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { m_Normals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])m_Uv.Clone(); } set { m_Uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
        public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = value == null ? new int[0] : (int[])value.Clone(); } }
        public int vertexCount { get { return m_Vertices.Length; } }
        public Bounds bounds { get { return m_Bounds; } set { m_Bounds = value; } }

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_Normals = new Vector3[0];
            m_Uv = new Vector2[0];
            m_Triangles = new int[0];
            m_Bounds = new Bounds();
        }

        // Each vertex normal is the normalised sum of its triangles' face normals (clockwise winding faces the viewer).
        public void RecalculateNormals()
        {
            var n = new Vector3[m_Vertices.Length];
            for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
            {
                int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
                Vector3 f = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
                n[a] += f;
                n[b] += f;
                n[c] += f;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            m_Normals = n;
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0)
            {
                m_Bounds = new Bounds();
                return;
            }
            var b = new Bounds(m_Vertices[0], Vector3.zero);
            foreach (Vector3 v in m_Vertices) b.Encapsulate(v);
            m_Bounds = b;
        }

        internal Mesh Copy()
        {
            return new Mesh { name = name + " Instance", m_Vertices = m_Vertices, m_Normals = m_Normals, m_Uv = m_Uv, m_Triangles = m_Triangles, m_Bounds = m_Bounds };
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
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
