using UnityEngine;

namespace PrimitivesPro
{
    public static class MeshUtils
    {
        /// <summary>
        /// Tangents from the mesh's positions, normals and uvs: per triangle the direction in which
        /// u grows, summed per vertex, made orthogonal to the normal; w is -1 where the uvs are mirrored.
        /// </summary>
        public static void CalculateTangents(Mesh mesh)
        {
            Vector3[] vertices = mesh.vertices;
            Vector3[] normals = mesh.normals;
            Vector2[] uv = mesh.uv;
            int[] tris = mesh.triangles;
            if (normals.Length != vertices.Length || uv.Length != vertices.Length)
            {
                return;
            }

            var tan1 = new Vector3[vertices.Length];
            var tan2 = new Vector3[vertices.Length];
            for (int i = 0; i < tris.Length; i += 3)
            {
                int i1 = tris[i], i2 = tris[i + 1], i3 = tris[i + 2];
                Vector3 e1 = vertices[i2] - vertices[i1];
                Vector3 e2 = vertices[i3] - vertices[i1];
                float s1 = uv[i2].x - uv[i1].x, s2 = uv[i3].x - uv[i1].x;
                float t1 = uv[i2].y - uv[i1].y, t2 = uv[i3].y - uv[i1].y;
                float div = s1 * t2 - s2 * t1;
                float r = Mathf.Abs(div) < 1e-12f ? 0f : 1f / div;
                Vector3 sdir = (e1 * t2 - e2 * t1) * r;
                Vector3 tdir = (e2 * s1 - e1 * s2) * r;
                tan1[i1] += sdir; tan1[i2] += sdir; tan1[i3] += sdir;
                tan2[i1] += tdir; tan2[i2] += tdir; tan2[i3] += tdir;
            }

            var tangents = new Vector4[vertices.Length];
            for (int i = 0; i < vertices.Length; i++)
            {
                Vector3 n = normals[i];
                Vector3 t = (tan1[i] - n * Vector3.Dot(n, tan1[i])).normalized;
                float w = Vector3.Dot(Vector3.Cross(n, t), tan2[i]) < 0f ? -1f : 1f;
                tangents[i] = new Vector4(t.x, t.y, t.z, w);
            }
            mesh.tangents = tangents;
        }

        /// <summary>
        /// Gives each of the first startIndex triangle indices (all of them with -1) a vertex of its
        /// own, copied from the one it pointed at, so no triangle shares a vertex with another; the
        /// arrays grow to hold them where they are too short.
        /// </summary>
        public static void DuplicateSharedVertices(ref Vector3[] vertices, ref Vector2[] uvs, int[] tris, int startIndex)
        {
            int count = startIndex < 0 ? tris.Length : startIndex;
            int length = Mathf.Max(vertices.Length, count);
            var newVertices = new Vector3[length];
            var newUvs = new Vector2[length];
            System.Array.Copy(vertices, newVertices, vertices.Length);
            System.Array.Copy(uvs, newUvs, uvs.Length);
            for (int i = 0; i < count; i++)
            {
                newVertices[i] = vertices[tris[i]];
                newUvs[i] = uvs[tris[i]];
                tris[i] = i;
            }
            vertices = newVertices;
            uvs = newUvs;
        }

        /// <summary>
        /// The unit normal of the triangle a, b, c, on the side from which it is wound clockwise.
        /// </summary>
        public static Vector3 ComputePolygonNormal(Vector3 a, Vector3 b, Vector3 c)
        {
            return Vector3.Cross(b - a, c - a).normalized;
        }

        /// <summary>
        /// Each vertex's normal: the area-weighted sum of its triangles' normals, made unit.
        /// </summary>
        public static void ComputeVertexNormals(Vector3[] vertices, int[] tris, out Vector3[] normals)
        {
            normals = new Vector3[vertices.Length];
            for (int i = 0; i < tris.Length; i += 3)
            {
                Vector3 face = Vector3.Cross(vertices[tris[i + 1]] - vertices[tris[i]], vertices[tris[i + 2]] - vertices[tris[i]]);
                normals[tris[i]] += face;
                normals[tris[i + 1]] += face;
                normals[tris[i + 2]] += face;
            }
            for (int i = 0; i < normals.Length; i++)
            {
                normals[i] = normals[i].normalized;
            }
        }
    }
}
