/*
 * Builds a hollow cylinder, two concentric walls joined by flat rings at top and bottom,
 * optionally with a wedge removed around the Y axis. GenerateGeometry clamps its inputs and
 * derives array sizes from sides, heightSegments and the kept angle. It then fills the arrays in
 * stages that share one index layout. The walls come first, with the radius1 wall in the first
 * half and the radius0 wall in the second; the top and bottom rings follow. When sliced, two
 * rectangles close the cut, their positions copied from wall vertices already written. The Mesh
 * receives the result and the elapsed milliseconds are returned.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace PrimitivesPro.Primitives
{
    public class TubePrimitive : Primitive
    {
        /// <summary>
        /// radialMapping chooses how the cap UVs are laid out. normalsType Face gives each side
        /// segment its own vertices and a single normal; other values share vertices between
        /// neighbouring segments and use per-column normals.
        /// </summary>
        public static float GenerateGeometry(Mesh mesh, float radius0, float radius1, float height, int sides, int heightSegments, float slice, bool radialMapping, NormalsType normalsType, PivotPosition pivotPosition)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            radius0 = Mathf.Clamp(radius0, 0, 100);
            radius1 = Mathf.Clamp(radius1, 0, 100);
            height = Mathf.Clamp(height, 0, 1000);
            sides = Mathf.Clamp(sides, 3, 100);
            heightSegments = Mathf.Clamp(heightSegments, 1, 100);
            slice = Mathf.Clamp(slice, 0, 360);

            // slice becomes the removed fraction of the turn, 0..1.
            slice /= 360;

            mesh.Clear();

            heightSegments = Mathf.Clamp(heightSegments, 1, 250);
            sides = Mathf.Clamp(sides, 3, 250);

            // For example, sides 10 with slice 135 gives 0.375 removed, so cutSegments = (int)(10
            // * 0.625) = 6 and cutAngle = 225°. Columns sit at multiples of 36° up to 180°, and
            // the last one moves to cutAngle, so the final segment spans 45°. A full 360 slice
            // gives 0 segments, which is raised to 1.
            int cutSegments = (int)(sides * (1f - slice));
            float cutAngle = (1f - slice) * (Mathf.PI * 2.0f);

            if (cutSegments == 0)
            {
                cutSegments = 1;
            }

            int vertCount = 0;
            // tubeVertCount counts indices: 6 per quad, heightSegments quads per segment, across
            // two walls. The caps use two vertices per column (radius0 and radius1) on both top
            // and bottom, and two triangles per segment on each cap.
            int tubeVertCount = cutSegments * 6 * heightSegments * 2;
            int capVertCount = (cutSegments + 1) * 2 * 2;
            int capTrisCount = cutSegments * 6 * 2;
            int additionalVertices = 0;
            int capgonTrisCount = 0;

            // The cut adds two closing quads, needing 12 indices and 8 vertices. Below, the vertex
            // arrays are sized with the 8 and the index array with the 12.
            if (cutSegments < sides)
            {
                additionalVertices = 12;
                capgonTrisCount = 8;
            }

            if (normalsType == NormalsType.Face)
            {
                // In the Face layout each segment has two vertices per row over heightSegments + 1
                // rows, for each wall. For example, 6 segments with 2 height segments gives 6 * 6
                // * 2 = 72.
                vertCount = cutSegments * (4 + ((heightSegments - 1) * 2)) * 2;
            }
            else
            {
                // The Smoothed layout has cutSegments + 1 columns of heightSegments + 1 vertices
                // per wall.
                vertCount = ((cutSegments + 1) * (heightSegments + 1) * 2);
            }

            // On failure the mesh is already cleared and stays empty.
            if (vertCount + capVertCount > 60000)
            {
                Debug.LogError("Too much vertices!");
                return 0;
            }

            Vector3[] vertices = new Vector3[vertCount + capVertCount + capgonTrisCount];
            Vector3[] normals = new Vector3[vertCount + capVertCount + capgonTrisCount];
            Vector2[] uvs = new Vector2[vertCount + capVertCount + capgonTrisCount];
            int[] tris = new int[tubeVertCount + capTrisCount + additionalVertices];

            Vector3 center = Vector3.zero;

            // The radius0 wall mirrors the radius1 wall at these offsets, in the second half of
            // the vertex range and of the wall indices.
            int subOffset = vertCount / 2;
            int trisOffset = tubeVertCount / 2;

            Vector3 pivotOffset = Vector3.zero;

            // The default keeps y between 0 and height; Center and Top shift the tube down by half
            // or all of height.
            switch (pivotPosition)
            {
                case PivotPosition.Center:
                    pivotOffset = new Vector3(0, -(height / 2f), 0);
                    break;
                case PivotPosition.Top:
                    pivotOffset = new Vector3(0, -height, 0);
                    break;
                default:
                    break;
            }

            if (normalsType == NormalsType.Face)
            {
                int vert = 0;
                int tri = 0;
                float step = height / heightSegments;

                // In the Face branch, segment i spans angles phi to phi2. Vertices are written row
                // by row, left edge then right edge, so row j of the segment starts at triOffset +
                // 2j.
                for (int i = 0; i < cutSegments; i++)
                {
                    float phi = i / (float)(sides) * Mathf.PI * 2;
                    Vector3 nextV = new Vector3(Mathf.Cos(phi), 0f, Mathf.Sin(phi));
                    Vector3 nextN = nextV.normalized;

                    float phi2 = (i + 1) / (float)sides * Mathf.PI * 2;
                    if (i + 1 == cutSegments)
                        phi2 = cutAngle;
                    Vector3 nextV2 = new Vector3(Mathf.Cos(phi2), 0, Mathf.Sin(phi2));
                    Vector3 nextN2 = nextV2.normalized;
                    float dy = 0;

                    int triOffset = vert;
                    // Both edges share the normalized average of their two directions, giving each
                    // segment one normal. The radius0 copies take its negation.
                    Vector3 norm1 = (nextN + nextN2);
                    Vector3 norm2 = norm1.normalized;

                    for (int j = 0; j <= heightSegments; j++)
                    {
                        vertices[vert + 0] = center + nextN * radius1 + new Vector3(0f, dy, 0) + pivotOffset;
                        vertices[vert + 1] = center + nextN2 * radius1 + new Vector3(0f, dy, 0) + pivotOffset;
                        normals[vert + 0] = norm2;
                        normals[vert + 1] = norm2;
                        // u is the segment index over sides, so a full tube spans 0..1 around; v
                        // is the row over heightSegments.
                        uvs[vert + 0] = new Vector2(i / (float)sides, j / (float)heightSegments);
                        uvs[vert + 1] = new Vector2((i + 1) / (float)sides, j / (float)heightSegments);

                        vertices[vert + subOffset + 0] = center + nextN * radius0 + new Vector3(0, dy, 0) + pivotOffset;
                        vertices[vert + subOffset + 1] = center + nextN2 * radius0 + new Vector3(0, dy, 0) + pivotOffset;
                        normals[vert + subOffset + 0] = -norm2;
                        normals[vert + subOffset + 1] = -norm2;
                        uvs[vert + subOffset + 0] = new Vector2(i / (float)sides, j / (float)heightSegments);
                        uvs[vert + subOffset + 1] = new Vector2((i + 1) / (float)sides, j / (float)heightSegments);

                        vert += 2;
                        dy += step;
                    }

                    // In each quad between rows j and j+1, offsets +0 and +1 are row j and +2 and
                    // +3 are row j+1. The radius0 wall uses the same quad with the order reversed,
                    // so it faces the other way.
                    for (int j = 0; j < heightSegments; j++)
                    {
                        tris[tri + 0] = triOffset + 0;
                        tris[tri + 1] = triOffset + 2;
                        tris[tri + 2] = triOffset + 1;
                        tris[tri + 3] = triOffset + 2;
                        tris[tri + 4] = triOffset + 3;
                        tris[tri + 5] = triOffset + 1;

                        tris[tri + trisOffset + 0] = (triOffset + subOffset) + 1;
                        tris[tri + trisOffset + 1] = (triOffset + subOffset) + 2;
                        tris[tri + trisOffset + 2] = (triOffset + subOffset);
                        tris[tri + trisOffset + 3] = (triOffset + subOffset) + 1;
                        tris[tri + trisOffset + 4] = (triOffset + subOffset) + 3;
                        tris[tri + trisOffset + 5] = (triOffset + subOffset) + 2;

                        tri += 6;
                        triOffset += 2;
                    }
                }
            }
            else
            {
                int vert = 0;
                int tri = 0;
                int triZero = 0;
                float step = height / heightSegments;

                // In the Smoothed branch, column i holds heightSegments + 1 vertices from bottom
                // to top. Vertex (i, j) therefore sits at i * (heightSegments + 1) + j, and
                // neighbouring segments share the column between them.
                for (int i = 0; i <= cutSegments; i++)
                {
                    float phi = i / (float)sides * Mathf.PI * 2;
                    if (i == cutSegments)
                        phi = cutAngle;
                    Vector3 nextV = new Vector3(Mathf.Cos(phi), 0f, Mathf.Sin(phi));
                    Vector3 nextN = nextV.normalized;

                    float dy = 0;
                    for (int j = 0; j <= heightSegments; j++)
                    {
                        vertices[vert + 0] = center + nextN * radius1 + new Vector3(0, dy, 0) + pivotOffset;
                        normals[vert + 0] = nextN;
                        uvs[vert + 0] = new Vector2(i / (float)sides, j / (float)heightSegments);

                        vertices[vert + subOffset + 0] = center + nextN * radius0 + new Vector3(0, dy, 0) + pivotOffset;
                        normals[vert + subOffset + 0] = -nextN;
                        uvs[vert + subOffset + 0] = new Vector2(i / (float)sides, j / (float)heightSegments);

                        vert++;
                        dy += step;
                    }
                }

                // triZero walks column i while tOffset walks column i + 1, and the extra increment
                // after each column skips that column's top vertex. With heightSegments 2, column
                // 0 is 0..2 and column 1 is 3..5. The first quads use (0,1,3,4) and (1,2,4,5), and
                // then triZero moves from 2 to 3.
                for (int i = 0; i < cutSegments; i++)
                {
                    int tOffset = (i + 1) * (heightSegments + 1);

                    for (int j = 0; j < heightSegments; j++)
                    {
                        tris[tri + 0] = triZero;
                        tris[tri + 1] = triZero + 1;
                        tris[tri + 2] = tOffset;
                        tris[tri + 3] = tOffset;
                        tris[tri + 4] = triZero + 1;
                        tris[tri + 5] = tOffset + 1;

                        tris[tri + trisOffset + 0] = tOffset + subOffset;
                        tris[tri + trisOffset + 1] = triZero + subOffset + 1;
                        tris[tri + trisOffset + 2] = triZero + subOffset;
                        tris[tri + trisOffset + 3] = tOffset + subOffset + 1;
                        tris[tri + trisOffset + 4] = triZero + subOffset + 1;
                        tris[tri + trisOffset + 5] = tOffset + subOffset;

                        tri += 6;
                        triZero++;
                        tOffset++;
                    }

                    triZero++;
                }
            }

            int vi = vertCount;
            int tr = tubeVertCount;
            int ti = vi;

            int halfCapVertCount = capVertCount / 2;
            int halfCapTrisCount = capTrisCount / 2;

            // Planar cap UVs put the radius1 rim at radius 0.5 around (0.5, 0.5) and scale the
            // radius0 rim by radius0 / radius1. For example, radii 0.5 and 1 give 0.25.
            float dOffset = 0.5f * (radius0 / radius1);

            // Cap vertices start at vertCount. Column i writes its top pair (radius0, radius1) at
            // vertCount + 2i and its bottom pair halfCapVertCount later. The angles match the wall
            // columns, including cutAngle for the last one.
            for (int i = 0; i <= cutSegments; i++)
            {
                float phi = i / (float)sides * Mathf.PI * 2;
                if (i == cutSegments)
                    phi = cutAngle;
                Vector3 nextN = new Vector3(Mathf.Cos(phi), 0f, Mathf.Sin(phi)).normalized;

                vertices[vi + 0] = center + nextN * radius0 + new Vector3(0f, height, 0) + pivotOffset;
                normals[vi + 0] = new Vector3(0, 1, 0);
                vertices[vi + 1] = center + nextN * radius1 + new Vector3(0f, height, 0) + pivotOffset;
                normals[vi + 1] = new Vector3(0, 1, 0);

                Vector2 c1 = new Vector2(nextN.x * 0.5f, nextN.z * 0.5f);
                Vector2 c2 = new Vector2(nextN.x * dOffset, nextN.z * dOffset);
                Vector2 center2 = new Vector2(0.5f, 0.5f);
                float c3 = (i / (float)sides);

                // Radial mapping unrolls the ring: u follows the column, while v is 1 on the
                // radius0 edge and 0 on the radius1 edge.
                if (radialMapping)
                {
                    uvs[vi + 0] = new Vector2(c3, 1f);
                    uvs[vi + 1] = new Vector2(c3, 0f);
                }
                else
                {
                    uvs[vi + 0] = center2 + c2;
                    uvs[vi + 1] = center2 + c1;
                }

                vertices[vi + halfCapVertCount] = center + nextN * radius0 + pivotOffset;
                normals[vi + halfCapVertCount] = new Vector3(0, -1, 0);
                vertices[vi + halfCapVertCount + 1] = center + nextN * radius1 + pivotOffset;
                normals[vi + halfCapVertCount + 1] = new Vector3(0, -1, 0);

                if (radialMapping)
                {
                    uvs[vi + halfCapVertCount] = new Vector2(c3, 1f);
                    uvs[vi + halfCapVertCount + 1] = new Vector2(c3, 0f);
                }
                else
                {
                    uvs[vi + halfCapVertCount] = center2 + c2;
                    uvs[vi + halfCapVertCount + 1] = center2 + c1;
                }

                vi += 2;
            }

            // ti is the current column pair and vert the next one. Each step emits one quad on the
            // top ring and the same quad in reversed order on the bottom ring, whose normals point
            // down.
            for (int i = 0; i < cutSegments; i++)
            {
                int vert = vertCount + ((i + 1) * 2);
                int vert2 = vertCount + halfCapVertCount + ((i + 1) * 2);

                tris[tr + 0] = vert + 0;
                tris[tr + 1] = ti + 1;
                tris[tr + 2] = ti;
                tris[tr + 3] = vert + 1;
                tris[tr + 4] = ti + 1;
                tris[tr + 5] = vert;

                tris[tr + halfCapTrisCount + 0] = ti + halfCapVertCount;
                tris[tr + halfCapTrisCount + 1] = ti + halfCapVertCount + 1;
                tris[tr + halfCapTrisCount + 2] = vert2 + 0;
                tris[tr + halfCapTrisCount + 3] = vert2 + 0;
                tris[tr + halfCapTrisCount + 4] = ti + halfCapVertCount + 1;
                tris[tr + halfCapTrisCount + 5] = vert2 + 1;

                tr += 6;
                ti += 2;
            }

            // This runs after both wall branches because it copies their positions. Separate
            // copies let each closing wall carry its own normal and UVs.
            if (cutSegments < sides)
            {
                int triOffset = tubeVertCount + capTrisCount;
                int vertOffset = vertCount + capVertCount;

                if (normalsType == NormalsType.Smoothed)
                {
                    // For Smoothed, column 0 gives the bottom and top corners of both walls at 0,
                    // subOffset, heightSegments and heightSegments + subOffset. The last column
                    // starts at cutSegments * (heightSegments + 1). The second rectangle takes its
                    // corners in a different order, matched by its index list.
                    vertices[vertOffset + 0] = vertices[0];
                    vertices[vertOffset + 1] = vertices[subOffset];

                    vertices[vertOffset + 2] = vertices[(heightSegments)];
                    vertices[vertOffset + 3] = vertices[(heightSegments) + subOffset];

                    vertices[vertOffset + 4] = vertices[(cutSegments * (heightSegments + 1) + (heightSegments))];
                    vertices[vertOffset + 5] = vertices[(cutSegments * (heightSegments + 1) + subOffset)];

                    vertices[vertOffset + 6] = vertices[(cutSegments * (heightSegments + 1))];
                    vertices[vertOffset + 7] = vertices[(cutSegments * (heightSegments + 1) + subOffset + (heightSegments))];
                }
                else
                {
                    // For Face, the first segment's left edge sits at even indices 0 and
                    // heightSegments * 2. The last segment starts at smoothedOffset, with its
                    // right edge at odd offsets +1 and +heightSegments * 2 + 1.
                    int smoothedOffset = (cutSegments - 1) * ((heightSegments + 1) * 2);

                    vertices[vertOffset + 0] = vertices[0];
                    vertices[vertOffset + 1] = vertices[subOffset];

                    vertices[vertOffset + 2] = vertices[(heightSegments) * 2];
                    vertices[vertOffset + 3] = vertices[(heightSegments * 2) + subOffset];

                    vertices[vertOffset + 4] = vertices[smoothedOffset + (heightSegments * 2) + 1];
                    vertices[vertOffset + 5] = vertices[smoothedOffset + subOffset + 1];

                    vertices[vertOffset + 6] = vertices[smoothedOffset + 1];
                    vertices[vertOffset + 7] = vertices[smoothedOffset + subOffset + (heightSegments) * 2 + 1];
                }

                // Each closing rectangle is two triangles over its four copied corners.
                tris[triOffset + 0] = vertOffset + 0;
                tris[triOffset + 1] = vertOffset + 1;
                tris[triOffset + 2] = vertOffset + 2;
                tris[triOffset + 3] = vertOffset + 3;
                tris[triOffset + 4] = vertOffset + 2;
                tris[triOffset + 5] = vertOffset + 1;

                tris[triOffset + 6] = vertOffset + 4;
                tris[triOffset + 7] = vertOffset + 5;
                tris[triOffset + 8] = vertOffset + 6;
                tris[triOffset + 9] = vertOffset + 7;
                tris[triOffset + 10] = vertOffset + 5;
                tris[triOffset + 11] = vertOffset + 4;

                // Each closing wall gets one shared unit normal from its corner triangle.
                Vector3 normal = Vector3.Cross(vertices[vertOffset + 1] - vertices[vertOffset], vertices[vertOffset + 2] - vertices[vertOffset]).normalized;
                normals[vertOffset + 0] = normal;
                normals[vertOffset + 1] = normal;
                normals[vertOffset + 2] = normal;
                normals[vertOffset + 3] = normal;

                Vector3 normal2 = Vector3.Cross(vertices[vertOffset + 5] - vertices[vertOffset + 4], vertices[vertOffset + 6] - vertices[vertOffset + 4]).normalized;
                normals[vertOffset + 4] = normal2;
                normals[vertOffset + 5] = normal2;
                normals[vertOffset + 6] = normal2;
                normals[vertOffset + 7] = normal2;

                // Each closing wall maps the full 0..1 texture square.
                uvs[vertOffset + 0] = new Vector2(1, 1);
                uvs[vertOffset + 1] = new Vector2(0, 1);
                uvs[vertOffset + 2] = new Vector2(1, 0);
                uvs[vertOffset + 3] = new Vector2(0, 0);
                uvs[vertOffset + 4] = new Vector2(1, 1);
                uvs[vertOffset + 5] = new Vector2(0, 0);
                uvs[vertOffset + 6] = new Vector2(1, 0);
                uvs[vertOffset + 7] = new Vector2(0, 1);
            }

            // Vertices go in before triangles so Unity checks the indices against the new vertex
            // count.
            mesh.vertices = vertices;
            mesh.normals = normals;
            mesh.uv = uvs;
            mesh.triangles = tris;
            mesh.RecalculateBounds();
            MeshUtils.CalculateTangents(mesh);

            stopWatch.Stop();

            // Elapsed time in whole milliseconds, returned as a float.
            return stopWatch.ElapsedMilliseconds;
        }
    }
}
