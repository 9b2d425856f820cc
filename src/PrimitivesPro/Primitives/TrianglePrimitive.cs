/*
 * Builds a flat equilateral triangle of edge length side in the XZ plane, centred on its centroid,
 * and optionally splits it into 4^subdivision smaller triangles. GenerateGeometry lays out the
 * three corners. Each subdivision level then replaces every triangle with four by inserting edge
 * midpoints through AddMidPoint, whose edge-keyed dictionary lets neighbouring triangles share one
 * midpoint vertex. Two index buffers alternate between levels, and the elapsed milliseconds are
 * returned.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace PrimitivesPro.Primitives
{
    public class TrianglePrimitive : Primitive
    {
        public static float GenerateGeometry(Mesh mesh, float side, int subdivision)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            side = Mathf.Clamp(side, 0.01f, 100);
            subdivision = Mathf.Clamp(subdivision, 0, 7);

            mesh.Clear();

            // 4^subdivision triangles and 3 * 4^subdivision vertex slots. That covers the 3
            // corners plus three new slots per parent triangle at every level; subdivision 2 uses
            // 3 + 3 + 12 = 18 of 48.
            int triCount = GetTriCount(subdivision);
            int vertCount = GetVertCount(subdivision);

            int[] tris = new int[triCount * 3];
            int[] subdividedTris = new int[triCount * 3];
            Vector3[] vertices = new Vector3[vertCount];
            Vector3[] normals = new Vector3[vertCount];
            Vector2[] uv = new Vector2[vertCount];

            Vector3 a = Vector3.zero;
            Vector3 b = new Vector3(1, 0, 0);
            Vector3 c = a + b * side;
            // Rotating the X axis by -60 degrees about Y puts d 60 degrees from c, so a, c and d
            // form an equilateral triangle. Subtracting center then moves its centroid to the
            // origin.
            Vector3 axis = Quaternion.AngleAxis(-60, Vector3.up) * b;
            Vector3 d = a + axis * side;
            Vector3 center = (a + c + d) / 3f;

            vertices[0] = a - center;
            vertices[1] = c - center;
            vertices[2] = d - center;
            normals[0] = new Vector3(0, 1, 0);
            normals[1] = new Vector3(0, 1, 0);
            normals[2] = new Vector3(0, 1, 0);

            tris[0] = 2;
            tris[1] = 1;
            tris[2] = 0;

            uv[0] = new Vector2(0, 0);
            uv[1] = new Vector2(1, 0);
            // The apex v is sin 60° ≈ 0.866, which keeps the UV triangle equilateral too.
            uv[2] = new Vector2(0.5f, Mathf.Sin(Mathf.PI * 60 / 180));

            // Shared across all levels. Keys are built from vertex indices, and each level only
            // adds new indices.
            Dictionary<int, int> lookup = new Dictionary<int, int>();

            // Each parent triangle advances vertIndex by three, whether or not its midpoints came
            // from the lookup.
            int vertIndex = GetVertCount(0);
            for (int level = 0; level < subdivision; level++)
            {
                int subTri = 0;
                for (int i = 0, n = GetTriCount(level) * 3; i < n; i += 3)
                {
                    var i0 = tris[i];
                    var i1 = tris[i + 1];
                    var i2 = tris[i + 2];

                    var i3 = AddMidPoint(vertices, uv, normals, vertIndex, i0, i1, lookup); vertIndex++;
                    var i4 = AddMidPoint(vertices, uv, normals, vertIndex, i1, i2, lookup); vertIndex++;
                    var i5 = AddMidPoint(vertices, uv, normals, vertIndex, i2, i0, lookup); vertIndex++;
                    // The four children keep the parent's winding: three corner triangles plus the
                    // middle one made of the three midpoints.
                    subdividedTris[subTri + 0] = i0;
                    subdividedTris[subTri + 1] = i3;
                    subdividedTris[subTri + 2] = i5;
                    subdividedTris[subTri + 3] = i1;
                    subdividedTris[subTri + 4] = i4;
                    subdividedTris[subTri + 5] = i3;
                    subdividedTris[subTri + 6] = i2;
                    subdividedTris[subTri + 7] = i5;
                    subdividedTris[subTri + 8] = i4;
                    subdividedTris[subTri + 9] = i3;
                    subdividedTris[subTri + 10] = i4;
                    subdividedTris[subTri + 11] = i5;
                    subTri += 12;
                }

                // Swap so tris holds the level just built and the old buffer becomes the next
                // target. After the loop, tris holds the finest level.
                var swap = subdividedTris;
                subdividedTris = tris;
                tris = swap;
            }

            mesh.vertices = vertices;
            mesh.normals = normals;
            mesh.uv = uv;
            mesh.triangles = tris;
            mesh.RecalculateBounds();
            MeshUtils.CalculateTangents(mesh);

            stopWatch.Stop();

            return stopWatch.ElapsedMilliseconds;
        }

        /// <summary>
        /// Returns the vertex index of the midpoint of edge id0–id1, creating it at vertIndex only
        /// on the first request for that edge.
        /// </summary>
        private static int AddMidPoint(Vector3[] vertices, Vector2[] uvs, Vector3[] normals, int vertIndex, int id0, int id1, Dictionary<int, int> indexLookup)
        {
            var hash = 0;
            // Ordering the pair makes the key independent of edge direction. With at most 3 * 4^7
            // = 49152 vertices every index stays below 2^16, so (low << 16) + high is unique per
            // edge.
            var leastSig = id0 < id1 ? id0 : id1;
            var mostSig = id0 < id1 ? id1 : id0;
            hash = (leastSig << 16) + mostSig;

            int iface;
            if (indexLookup.TryGetValue(hash, out iface))
                return iface;

            vertices[vertIndex] = (vertices[id0] + vertices[id1]) * 0.5f;
            // Midpoints stay in the plane, so their normal is simply up.
            normals[vertIndex] = Vector3.up;
            uvs[vertIndex] = (uvs[id0] + uvs[id1]) * 0.5f;

            indexLookup.Add(hash, vertIndex);

            return vertIndex;
        }

        private static int GetVertCount(int subdivision)
        {
            return GetTriCount(subdivision) * 3;
        }

        private static int GetTriCount(int subdivision)
        {
            return (int)Mathf.Pow(4, subdivision);
        }
    }
}
