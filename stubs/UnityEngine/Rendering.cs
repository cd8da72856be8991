// Part of the plain stand-in for the Unity engine: materials, renderers and meshes. There is no
// renderer here: these classes only keep state.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        Dictionary<string, Vector2> textureScales = new Dictionary<string, Vector2>();

        // For the host.
        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            textureScales = new Dictionary<string, Vector2>(source.textureScales);
        }

        public Vector2 mainTextureScale
        {
            get => GetTextureScale("_MainTex");
            set => SetTextureScale("_MainTex", value);
        }

        public void SetTextureScale(string name, Vector2 value) { textureScales[name] = value; }

        // For the host.
        public Vector2 GetTextureScale(string name) => textureScales.TryGetValue(name, out Vector2 v) ? v : Vector2.one;
    }

    public class Renderer : Component
    {
        Material[] slots = new Material[0];
        // The material instances this renderer made or was given as its own.
        List<Material> own = new List<Material>();

        public bool enabled { get; set; } = true;

        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;

        public Material sharedMaterial
        {
            get => slots.Length > 0 ? slots[0] : null;
            set
            {
                if (slots.Length == 0)
                    slots = new Material[1];
                slots[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])slots.Clone();
            set => slots = value == null ? new Material[0] : (Material[])value.Clone();
        }

        public Material material
        {
            get => slots.Length > 0 ? Instance(0) : null;
            set
            {
                sharedMaterial = value;
                own.Add(value);
            }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < slots.Length; i++)
                    Instance(i);
                return (Material[])slots.Clone();
            }
            set
            {
                sharedMaterials = value;
                own = new List<Material>(slots);
            }
        }

        // The renderer's own copy of slot i, made on first use as Unity does.
        Material Instance(int i)
        {
            Material m = slots[i];
            if (m == null || own.Exists(o => ReferenceEquals(o, m)))
                return m;
            Material copy = new Material(m) { name = m.name + " (Instance)" };
            slots[i] = copy;
            own.Add(copy);
            return copy;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];

        public int positionCount
        {
            get => points.Length;
            set => System.Array.Resize(ref points, Mathf.Max(0, value));
        }

        // Unity only logs an index out of range; here it is ignored.
        public void SetPosition(int index, Vector3 position)
        {
            if (index >= 0 && index < points.Length)
                points[index] = position;
        }

        // For the host.
        public Vector3 GetPosition(int index) => points[index];
    }

    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        int[] tris = new int[0];

        public Mesh() { }

        internal Mesh(Mesh source)
        {
            name = source.name + " Instance";
            verts = (Vector3[])source.verts.Clone();
            tris = (int[])source.tris.Clone();
        }

        // As in Unity, the arrays are copied both ways.
        public Vector3[] vertices
        {
            get => (Vector3[])verts.Clone();
            set => verts = value == null ? new Vector3[0] : (Vector3[])value.Clone();
        }

        public int[] triangles
        {
            get => (int[])tris.Clone();
            set => tris = value == null ? new int[0] : (int[])value.Clone();
        }

        public void SetVertices(List<Vector3> inVertices) { verts = inVertices.ToArray(); }
        /// <summary>
        /// The submesh index is ignored and the list replaces all triangles, unlike Unity, where it
        /// sets the triangles of that submesh only.
        /// </summary>
        public void SetTriangles(List<int> triangles, int submesh) { tris = triangles.ToArray(); }

        public void Clear()
        {
            verts = new Vector3[0];
            tris = new int[0];
        }

        /// <summary>
        /// Does nothing here, as the stub keeps no normals, while Unity computes them from the
        /// vertices and triangles.
        /// </summary>
        public void RecalculateNormals() { }
    }

    public class MeshFilter : Component
    {
        Mesh shared;
        Mesh own;

        public Mesh sharedMesh
        {
            get => shared;
            set => shared = value;
        }

        public Mesh mesh
        {
            get
            {
                if (own == null || !ReferenceEquals(own, shared))
                {
                    own = shared == null ? new Mesh() : new Mesh(shared);
                    shared = own;
                }
                return own;
            }
            set
            {
                shared = value;
                own = value;
            }
        }
    }
}
