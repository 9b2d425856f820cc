/*
 * Builds a torus mesh, optionally with a wedge cut away, by sweeping a circle of coneRadius around
 * a circle of torusRadius in the XZ plane. GenerateGeometry clamps its inputs and sizes the
 * vertex, normal, UV and index arrays from the segment counts. It then walks consecutive points of
 * the centre circle, writing one cross-section ring per point, the quads that join each ring to
 * the next and, when sliced, flat caps at both ends. The result goes into the given Mesh, and the
 * return value is the elapsed time in milliseconds, or 0 when the vertex limit is exceeded.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace PrimitivesPro.Primitives
{
    public class TorusPrimitive : Primitive
    {
        /// <summary>
        /// slice is the number of degrees removed from the full turn. With normalsType Smoothed the
        /// normals computed here are kept; for any other type Unity recomputes them from the
        /// triangles.
        /// </summary>
        public static float GenerateGeometry(Mesh mesh, float torusRadius, float coneRadius, int torusSegments, int coneSegments, float slice, NormalsType normalsType, PivotPosition pivotPosition)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            // Clamping bounds the array sizes, and the minimum of 3 segments keeps both circles at
            // least triangular.
            torusRadius = Mathf.Clamp(torusRadius, 0, 100);
            coneRadius = Mathf.Clamp(coneRadius, 0, 100);
            torusSegments = Mathf.Clamp(torusSegments, 3, 250);
            coneSegments = Mathf.Clamp(coneSegments, 3, 100);
            slice = Mathf.Clamp(slice, 0, 360);

            mesh.Clear();

            // From here on slice is the removed fraction of the turn, 0..1.
            slice = slice / 360;

            // Number of centre-circle segments kept. For example, 20 segments with slice 90 gives
            // (int)(20 * 0.75) = 15. A full 360 slice would give 0, which is raised to 1 so at
            // least one segment is built.
            int cutSegments = (int)(torusSegments * (1 - slice));
            if (cutSegments == 0)
            {
                cutSegments = 1;
            }

            // Two triangles per quad, and one quad per cross-section step in each kept segment.
            int torusTris = (2 * coneSegments) * cutSegments;
            int vertCount = 0;
            if (normalsType == NormalsType.Smoothed)
            {
                // In the Smoothed case there are cutSegments + 1 rings of coneSegments + 1
                // vertices each. The extra vertex per ring repeats the first position so it can
                // carry the v = 1 seam UV. Other types reserve three vertices per triangle.
                vertCount = (cutSegments + 1) * (coneSegments + 1);
            }
            else
            {
                vertCount = torusTris * 3;
            }

            int slicedTris = 0;
            int slicedVerts = 0;
            // Caps exist only when part of the turn is cut away. Each cap has one centre vertex
            // and coneSegments + 1 rim vertices, hence (coneSegments + 2) * 2.
            if (cutSegments < torusSegments)
            {
                slicedTris = (coneSegments + 1) * 2;
                slicedVerts = (coneSegments + 2) * 2;
            }

            // Only the ring vertex count is checked. On failure the mesh has already been cleared
            // and stays empty.
            if (vertCount > 60000)
            {
                Debug.LogError("Too much vertices!");
                return 0;
            }

            Vector3[] vertices = new Vector3[vertCount + slicedVerts];
            Vector3[] normals = new Vector3[vertCount + slicedVerts];
            Vector2[] uvs = new Vector2[vertCount + slicedVerts];
            int[] tris = new int[torusTris * 3 + slicedTris * 3];

            float beta = 0f;
            float torusStep = Mathf.PI * 2.0f / torusSegments;

            Vector3 torusVertex0 = new Vector3();
            Vector3 torusVertex1 = new Vector3();

            int vertOffset = 0;
            int trisOffset = 0;
            // Cap indices follow all torus indices. The end-cap centre sits at vertCount. Rim
            // vertices of both caps follow from vertCount + 1 in the order they are written: the
            // start cap comes first, because i == 1 is reached before the last ring. The start-cap
            // centre takes the last slot.
            int slicedTrisOffset = torusTris * 3;
            int slicedVertCount = vertCount + 1;
            int slicedCapOffset = vertCount + slicedVerts - 1;
            Vector3 pivotOffset = Vector3.zero;

            // Botttom raises the mesh by coneRadius so its lowest point sits at y = 0, and Top
            // lowers it so its highest point does. Other values keep the centre at the origin.
            switch (pivotPosition)
            {
                case PivotPosition.Botttom:
                    pivotOffset = new Vector3(0, coneRadius, 0);
                    break;
                case PivotPosition.Top:
                    pivotOffset = new Vector3(0, -coneRadius, 0);
                    break;
                default:
                    break;
            }

            // Iteration 0 only primes torusVertex1. Each later i uses the chord from the previous
            // point to the current one and places ring i at the current point, angle (i + 1) *
            // torusStep. Running to cutSegments + 1 yields cutSegments + 1 rings, one more than
            // the segments joining them.
            for (int i = 0; i <= cutSegments + 1; i++)
            {
                beta += torusStep;
                torusVertex0 = torusVertex1;
                torusVertex1 = new Vector3(torusRadius * Mathf.Cos(beta), 0, torusRadius * Mathf.Sin(beta));

                if (i > 0)
                {
                    Vector3 direction = torusVertex1 - torusVertex0;
                    Vector3 segmentCenter = torusVertex1 + torusVertex0;
                    // Both points lie in the XZ plane, so side comes out vertical. The second
                    // cross product equals the point sum scaled by the squared chord length, so it
                    // points horizontally away from the axis. Together the two vectors frame the
                    // cross-section circle.
                    Vector3 side = Vector3.Cross(direction, segmentCenter);
                    segmentCenter = Vector3.Cross(side, direction);
                    segmentCenter.Normalize();
                    side.Normalize();

                    float gamma = 0f;
                    float coneStep = Mathf.PI * 2.0f / coneSegments;

                    // j runs to coneSegments inclusive and gamma starts one step in. The last
                    // vertex therefore lands on the same position as the first, a full turn later,
                    // but with v = 1, which closes the texture seam.
                    for (int j = 0; j <= coneSegments; j++)
                    {
                        gamma += coneStep;

                        float y = coneRadius * Mathf.Sin(gamma);
                        float x = coneRadius * Mathf.Cos(gamma);

                        Vector3 offset = segmentCenter * y + side * x;

                        vertices[vertOffset] = torusVertex1 + offset + pivotOffset;
                        normals[vertOffset] = offset.normalized;
                        // u falls from 1 as the rings advance; v runs 0..1 around the tube.
                        uvs[vertOffset] = new Vector2(1f - ((float)(i - 1) / (float)torusSegments), (float)j / (float)coneSegments);
                        vertOffset++;

                        if (cutSegments < torusSegments)
                        {
                            // The last ring also writes the end cap, whose normals point along the
                            // chord direction.
                            if (i == cutSegments + 1)
                            {
                                Vector3 firstVert = torusVertex1;

                                // The centre is rewritten on every j with the same value.
                                vertices[vertCount] = firstVert + pivotOffset;
                                uvs[vertCount] = new Vector2(0.5f, 0.5f);
                                normals[vertCount] = direction.normalized;

                                vertices[slicedVertCount] = torusVertex1 + offset + pivotOffset;
                                normals[slicedVertCount] = direction.normalized;
                                // Cap UVs project the offset around (0.5, 0.5) at half scale, so
                                // with coneRadius 1 the rim stays within 0..1.
                                uvs[slicedVertCount] = new Vector2(0.5f, 0.5f) + new Vector2(offset.x * 0.5f, offset.y * 0.5f);

                                // One fan triangle per rim edge; the final rim vertex only closes
                                // the last edge.
                                if (j < coneSegments)
                                {
                                    tris[slicedTrisOffset] = slicedVertCount + 1;
                                    tris[slicedTrisOffset + 1] = slicedVertCount;
                                    tris[slicedTrisOffset + 2] = vertCount;
                                    slicedTrisOffset += 3;
                                }

                                slicedVertCount++;
                            }
                            else if (i == 1)
                            {
                                // The first ring writes the start cap, which faces against the
                                // chord. Its triangle order is reversed relative to the end cap to
                                // match that opposite normal.
                                Vector3 firstVert = torusVertex1;

                                vertices[(slicedCapOffset)] = firstVert + pivotOffset;
                                uvs[(slicedCapOffset)] = new Vector2(0.5f, 0.5f);
                                normals[(slicedCapOffset)] = -direction.normalized;

                                vertices[slicedVertCount] = firstVert + offset + pivotOffset;
                                normals[slicedVertCount] = -direction.normalized;
                                uvs[slicedVertCount] = new Vector2(0.5f, 0.5f) + new Vector2(offset.x * 0.5f, offset.y * 0.5f);

                                if (j < coneSegments)
                                {
                                    tris[slicedTrisOffset] = slicedCapOffset;
                                    tris[slicedTrisOffset + 1] = slicedVertCount;
                                    tris[slicedTrisOffset + 2] = slicedVertCount + 1;
                                    slicedTrisOffset += 3;
                                }

                                slicedVertCount++;
                            }
                        }
                    }

                    // Ring i-1 starts at offset and is written in this iteration; ring i starts at
                    // offset2 and is written in the next one. Each j adds the two triangles of the
                    // quad between columns j and j+1. This is skipped on the last iteration, which
                    // has no following ring.
                    if (i <= cutSegments)
                    {
                        var offset = (i - 1) * (coneSegments + 1);
                        var offset2 = i * (coneSegments + 1);
                        int trisOffset2 = 0;

                        for (int j = 0; j < coneSegments; j++)
                        {
                            tris[trisOffset + 0] = offset2 + trisOffset2;
                            tris[trisOffset + 1] = offset + 1 + trisOffset2;
                            tris[trisOffset + 2] = (offset) + trisOffset2;
                            tris[trisOffset + 3] = (offset2 + 1) + trisOffset2;
                            tris[trisOffset + 4] = (offset + 1) + trisOffset2;
                            tris[trisOffset + 5] = offset2 + trisOffset2;

                            trisOffset += 6;
                            trisOffset2++;
                        }
                    }
                }
            }

            // For face normals only positions, UVs and indices go through the shared-vertex step,
            // passed by ref, so the arrays assigned below may be replaced ones.
            if (normalsType == NormalsType.Face)
                MeshUtils.DuplicateSharedVertices(ref vertices, ref uvs, tris, -1);

            // Vertices are assigned before triangles so Unity checks the indices against the new
            // vertex count.
            mesh.vertices = vertices;
            mesh.triangles = tris;
            // Only Smoothed uses the normals computed in the loop; otherwise Unity derives them
            // from the triangles.
            if (normalsType == NormalsType.Smoothed)
                mesh.normals = normals;
            else
                mesh.RecalculateNormals();

            mesh.uv = uvs;
            mesh.RecalculateBounds();
            MeshUtils.CalculateTangents(mesh);

            stopWatch.Stop();

            // Elapsed time in whole milliseconds, returned as a float.
            return stopWatch.ElapsedMilliseconds;
        }
    }
}
