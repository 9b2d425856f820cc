// Stand-in for Unity's Mesh and MeshFilter: vertex data with Unity's checks (triangle indices inside
// the vertex array, per-vertex arrays as long as the vertices; a refused array is logged and not
// set) and RecalculateNormals.
namespace UnityEngine
{
    public class Mesh : Object
    {
        Vector3[] vertexArray = new Vector3[0];
        Vector3[] normalArray = new Vector3[0];
        Vector2[] uvArray = new Vector2[0];
        Vector4[] tangentArray = new Vector4[0];
        int[] triangleArray = new int[0];

        public int vertexCount => vertexArray.Length;

        public void Clear()
        {
            vertexArray = new Vector3[0];
            normalArray = new Vector3[0];
            uvArray = new Vector2[0];
            tangentArray = new Vector4[0];
            triangleArray = new int[0];
        }

        public Vector3[] vertices
        {
            get => (Vector3[])vertexArray.Clone();
            set => vertexArray = (Vector3[])value.Clone();
        }

        public Vector3[] normals
        {
            get => (Vector3[])normalArray.Clone();
            set { if (Fits(value.Length, "normals")) normalArray = (Vector3[])value.Clone(); }
        }

        public Vector2[] uv
        {
            get => (Vector2[])uvArray.Clone();
            set { if (Fits(value.Length, "uv")) uvArray = (Vector2[])value.Clone(); }
        }

        public Vector4[] tangents
        {
            get => (Vector4[])tangentArray.Clone();
            set { if (Fits(value.Length, "tangents")) tangentArray = (Vector4[])value.Clone(); }
        }

        public int[] triangles
        {
            get => (int[])triangleArray.Clone();
            set
            {
                if (value.Length % 3 != 0)
                {
                    Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3.");
                    return;
                }
                foreach (int i in value)
                {
                    if (i < 0 || i >= vertexArray.Length)
                    {
                        Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
                        return;
                    }
                }
                triangleArray = (int[])value.Clone();
            }
        }

        bool Fits(int length, string what)
        {
            if (length == vertexArray.Length || length == 0) return true;
            Debug.LogError("Mesh." + what + " is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
            return false;
        }

        /// <summary>The bounds only serve a renderer, which this stand-in has not: nothing to keep.</summary>
        public void RecalculateBounds() { }

        /// <summary>Each vertex takes the sum of the area-weighted normals of its triangles, normalized.</summary>
        public void RecalculateNormals()
        {
            var n = new Vector3[vertexArray.Length];
            for (int i = 0; i + 2 < triangleArray.Length; i += 3)
            {
                int a = triangleArray[i], b = triangleArray[i + 1], c = triangleArray[i + 2];
                var face = Vector3.Cross(vertexArray[b] - vertexArray[a], vertexArray[c] - vertexArray[a]);
                n[a] += face;
                n[b] += face;
                n[c] += face;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            normalArray = n;
        }
    }

    public class MeshFilter : Component
    {
        /// <summary>
        /// A plain field holding its own mesh, unlike Unity, where mesh is a property that copies
        /// the shared mesh on first read; there is no sharedMesh here.
        /// </summary>
        public Mesh mesh = new Mesh();
    }
}
