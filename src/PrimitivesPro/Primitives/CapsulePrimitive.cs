/*
 * Builds a capsule into a caller-supplied Unity Mesh and returns how many milliseconds the build
 * took. The shape is a UV sphere split at its equator. The upper half is raised by half the
 * cylinder length and the lower half is lowered by the same amount. When that length is above
 * zero, a cylinder of heightSegments rows fills the gap. Hemisphere data fills the start of every
 * array and cylinder data begins at vertCount and triCount; GetSphericalUV supplies the v texture
 * coordinate.
 */
using UnityEngine;
using System.Diagnostics;

namespace PrimitivesPro.Primitives
{  
    public class CapsulePrimitive : Primitive
    {
        public CapsulePrimitive() { }

        /// <summary>
        /// Returns 0 when the vertex budget is exceeded. With preserveHeight, the height argument
        /// is the full capsule height with both caps included; otherwise it is the cylinder length
        /// only.
        /// </summary>
        public static float GenerateGeometry(Mesh mesh, float radius, float height, int sides, int heightSegments, bool preserveHeight, NormalsType normalsType, PivotPosition pivotPosition)
        {
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            //limiting params
            radius = Mathf.Clamp(radius, 0, 100);
            // Sides is clamped to at least 4, so ringCount is at least 5 and segCount at least 5,
            // and the reciprocals below never divide by zero.
            height = Mathf.Clamp(height, 0, 100);
            heightSegments = Mathf.Clamp(heightSegments, 1, 250);
            sides = Mathf.Clamp(sides, 4, 250);

            mesh.Clear();

            if (preserveHeight)
            {
                // The two hemispheres add 2*radius, so subtracting it leaves the cylinder length:
                // height 3 with radius 1 gives a cylinder of 1. A total below the diameter
                // collapses to a plain sphere.
                height = height - radius * 2;
                if (height < 0) height = 0;
            }

            //there should be even numbers edges
            //to be able to cut equator in half making cylinder in the middle
            int ringCount = sides;
            int segCount = sides + 1;
            // ringCount is forced odd so that one ring lies exactly at 90 degrees. With sides 8,
            // ringCount 9 spans 0..pi in steps of pi/8 and ring 4 is the equator; with sides 5,
            // ringCount stays 5 and ring 2 is the equator. segCount is sides+1 either way, so the
            // last column repeats the first at 2*pi for the UV seam.
            if ((ringCount & 1) == 0)
            {
                ringCount = ringCount + 1;
                segCount = sides + 1;
            }
            // Latitude runs from 0 at the top pole to pi at the bottom pole, and longitude runs
            // from 0 to 2*pi.
            float invRingsMinusOne = 1.0f / (ringCount - 1);
            float invSegmentsMinusOne = 1.0f / (segCount - 1);

     
            //pole ring index
            int midRingInd = (ringCount / 2) + 1;

            //verts totaling
            int vertCount = 0;
            // midRingInd-1 is the equator ring (ringCount 9 gives midRingInd 5, equator 4). The
            // top hemisphere supplies midRingInd-1 latitude bands and the bottom supplies the
            // rest, ringCount-1 in all, each with segCount-1 quads of two triangles.
            int triCount = (ringCount - 1) * (segCount - 1) * 6;

            // Shared cylinder vertices: sides+1 columns (the seam column is doubled) of
            // heightSegments+1 points each, with two triangles per cell.
            int cylVertCount = (sides + 1) * (heightSegments + 1);
            int cylTriCount = sides * 6 * heightSegments;


            if (normalsType == NormalsType.Vertex)
            {
                // Top rings are 0..midRingInd-1 and bottom rings are midRingInd-1..ringCount-1, so
                // the equator ring is stored twice, once per hemisphere, giving ringCount+1 rows.
                // For sides 4 this is 6*5 = 30 vertices.
                vertCount = ringCount * segCount + segCount;
            }
            else
            {
               // Face normals give each quad four unshared vertices in both hemispheres, e.g. 64
               // for sides 4. The cylinder likewise gets two vertices per side per height level.
               vertCount = (midRingInd - 1) * (segCount - 1) * 4 + (ringCount - 1 - (midRingInd - 1)) * (segCount - 1) * 4;
               cylVertCount = (sides) * (4 + (heightSegments - 1) * 2);
            }

            // This check runs after mesh.Clear, so when it fails the mesh is left empty.
            if ((vertCount + cylVertCount) > 60000) { UnityEngine.Debug.LogError("Too much vertices!"); return 0; }

            var vertices = new Vector3[vertCount + cylVertCount];
            var normals = new Vector3[vertCount + cylVertCount];
            var uvs = new Vector2[vertCount + cylVertCount];
            var triangles = new int[triCount + cylTriCount];

            //internal vars
            float r = radius + height / 2;
            // r is half the total capsule height. Botttom shifts everything up by r so the lower
            // pole sits at y = 0, and Top shifts it down by r; any other pivot leaves the capsule
            // centred.
            Vector3 pp = Vector3.zero;

            switch (pivotPosition)
            {
                case PivotPosition.Botttom:
                    {
                        pp = new Vector3(0, r, 0);
                    }
                    break;
                case PivotPosition.Top:
                    {
                        pp = new Vector3(0, -r, 0);
                    }
                    break;
                    // default case move to center
            }


            //generation

            int vi = 0; // actual vertex index
            // line0 walks the hemisphere triangles from 0. cvi and cti write the cylinder block,
            // which starts at vertCount and triCount, so neither part depends on how far the other
            // has got.
            int line0 = 0; //triangles generating pointers

            int cvi = 0;
            int cti = 0;


            if (normalsType == NormalsType.Vertex)
            {
                for (var lat = 0; lat < midRingInd; lat++)
                {
                    // sin is the height on the unit sphere, the cosine of the latitude angle (the
                    // -2*pi term is a full turn). y is the ring's radius factor, so lat 0 is the
                    // top pole with y = 0.
                    float sin = Mathf.Cos(-Mathf.PI * 2 + Mathf.PI * lat * invRingsMinusOne);
                    float y = Mathf.Sin(Mathf.PI * lat * invRingsMinusOne);

                    for (var lon = 0; lon < segCount; lon++)
                    {
                        float sin1 = Mathf.Sin(2 * Mathf.PI * lon * invSegmentsMinusOne) * y;
                        float cos = Mathf.Cos(2 * Mathf.PI * lon * invSegmentsMinusOne) * y;

                        vertices[vi] = new Vector3(sin1, sin, cos) * radius + pp;
                        normals[vi] = new Vector3(sin1, sin, cos);
                        // The upper hemisphere is lifted by half the cylinder length. The normal
                        // was set before this shift, so it stays the unit-sphere direction.
                        vertices[vi].y += height / 2;

                        // Only v comes from the spherical mapping, taken on the position without
                        // the pivot offset. u comes from the column, so column 0 gets u = 1 and
                        // the seam column segCount-1 gets u = 0.
                        Vector2 sphUV = GetSphericalUV(vertices[vi] - pp);
                        uvs[vi] = new Vector2(1 - lon * invSegmentsMinusOne, sphUV.y);


  
                        // Quads go from each ring down to the next one. The last ring of this
                        // loop, the equator, therefore only receives indices, and the last column
                        // only closes the quad before it.
                        if (lat < midRingInd - 1 && lon < segCount - 1)
                        {
                            triangles[line0] = (lat + 1) * segCount + lon;
                            triangles[line0 + 1] = lat * segCount + (lon + 1);
                            triangles[line0 + 2] = lat * segCount + lon;

                            triangles[line0 + 3] = (lat + 1) * segCount + (lon + 1);
                            triangles[line0 + 4] = lat * segCount + (lon + 1);
                            triangles[line0 + 5] = (lat + 1) * segCount + lon;

                            line0 = line0 + 6;
                        }
                        vi++;
                    }
                }

                // It uses the equator ring's radius factor y, which is sin(pi/2) = 1.
                if(height > 0)
                {
                    cvi = vertCount;
                    cti = triCount;
                    int line3 = vertCount;
                    float sliceHeight = height / (float)heightSegments;
                    Vector3 tHeight = new Vector3(0, -height / 2, 0);
                    float y = Mathf.Sin(Mathf.PI * (midRingInd - 1) * invRingsMinusOne);

                    // Vertices are written column by column, each from -height/2 upward in steps
                    // of sliceHeight, so column lon starts at vertCount + lon*(heightSegments+1).
                    for(int lon = 0; lon <= sides; lon++)
                    {
                        float sin1 = Mathf.Sin(2 * Mathf.PI * lon * invSegmentsMinusOne) * y;
                        float cos = Mathf.Cos(2 * Mathf.PI * lon * invSegmentsMinusOne) * y;
                        Vector3 normal = new Vector3(sin1, 0, cos);
                        float sh = 0;

                        for (int k = 0; k <= heightSegments; k++)
                        {
                            vertices[cvi] = tHeight + normal * radius + new Vector3(0, sh, 0) + pp;
                            normals[cvi] = normal;
                            Vector2 sphUV = GetSphericalUV(vertices[cvi] - pp);
                            uvs[cvi] = new Vector2(1 - lon * invSegmentsMinusOne, sphUV.y);
                            cvi++;
                            sh = sh + sliceHeight;
                        }
                    }

                    // line3 walks the current column and idh the same level in the next column.
                    // The extra line3++ after each column skips that column's top vertex, which
                    // starts no cell.
                    for (int lon = 0; lon < sides; lon++)
                    {
                        int idh = vertCount + (lon + 1) * (heightSegments + 1);

                        for (int k = 0; k < heightSegments; k++)
                        {
                            triangles[cti] = idh;
                            triangles[cti + 1] = idh + 1;
                            triangles[cti + 2] = line3;
                            triangles[cti + 3] = idh + 1;
                            triangles[cti + 4] = line3 + 1;
                            triangles[cti + 5] = line3;
                            cti += 6;
                            line3++;
                            idh++;
                        }
                        line3++;
                    }
                }


                // The bottom hemisphere restarts at the equator ring while vi continues from
                // midRingInd*segCount, so ring lat is stored at row lat+1. That one-row shift is
                // why these indices use lat+1 and lat+2.
                for (var lat = (midRingInd - 1); lat < ringCount; lat++)
                {
                    float sin = Mathf.Cos(-Mathf.PI * 2 + Mathf.PI * lat * invRingsMinusOne);
                    float y = Mathf.Sin(Mathf.PI * lat * invRingsMinusOne);

                    for (var lon = 0; lon < segCount; lon++)
                    {
                        float sin1 = Mathf.Sin(2 * Mathf.PI * lon * invSegmentsMinusOne) * y;
                        float cos = Mathf.Cos(2 * Mathf.PI * lon * invSegmentsMinusOne) * y;

                        vertices[vi] = new Vector3(sin1, sin, cos) * radius;
                        normals[vi] = new Vector3(sin1, sin, cos);
                        vertices[vi] += pp;

                        // The lower equator copy is dropped by half the cylinder length so it
                        // meets the cylinder's bottom edge, just as the upper copy meets its top
                        // edge.
                        vertices[vi].y -= height / 2;

                        Vector2 sphUV = GetSphericalUV(vertices[vi] - pp);
                        uvs[vi] = new Vector2(1 - lon * invSegmentsMinusOne, sphUV.y);
                        
                        if (lat < ringCount - 1 && lon < segCount - 1)
                        {
                            triangles[line0] = (lat + 1 + 1) * segCount + lon;
                            triangles[line0 + 1] = (lat + 1) * segCount + (lon + 1);
                            triangles[line0 + 2] = (lat + 1) * segCount + lon;

                            triangles[line0 + 3] = (lat + 1 + 1) * segCount + (lon + 1);
                            triangles[line0 + 4] = (lat + 1) * segCount + (lon + 1);
                            triangles[line0 + 5] = (lat + 1 + 1) * segCount + lon;

                            line0 = line0 + 6;
                        }
                        vi++;
                    }
                }
            }
            else
            {
                // Each quad between rings lat and lat+1 and columns lon and lon+1 gets its own TL,
                // BL, TR and BR vertices. No normals are written here; RecalculateNormals fills
                // them in at the end.
                for (var lat = 0; lat < midRingInd - 1; lat++)
                {
                    var sin = Mathf.Cos(-Mathf.PI * 2 + Mathf.PI * lat * invRingsMinusOne);
                    var sin2 = Mathf.Cos(-Mathf.PI * 2 + Mathf.PI * (lat + 1) * invRingsMinusOne);

                    var y = Mathf.Sin(Mathf.PI * lat * invRingsMinusOne);
                    var y2 = Mathf.Sin(Mathf.PI * (lat + 1) * invRingsMinusOne);

              
                    for (var lon = 0; lon < segCount - 1; lon++)
                    {
                        float sin1 = Mathf.Sin(2 * Mathf.PI * lon * invSegmentsMinusOne);
                        float sin11 = Mathf.Sin(2 * Mathf.PI * (lon + 1) * invSegmentsMinusOne);
                        
                        float cos = Mathf.Cos(2 * Mathf.PI * lon * invSegmentsMinusOne);
                        float cos1 = Mathf.Cos(2 * Mathf.PI * (lon + 1) * invSegmentsMinusOne);

                        float s10 = sin1 * y;
                        float s20 = sin11 * y;
                        float s11 = sin1 * y2;
                        float s21 = sin11 * y2;

                        float c0 = Mathf.Cos(2 * Mathf.PI * lon * invSegmentsMinusOne) * y;
                        float c11 = cos1 * y;
                        float c01 = cos * y2;
                        float c1 = cos1 * y2;


                         //TL
                        vertices[vi] = new Vector3(s10, sin, c0) * radius + pp;
                        vertices[vi].y += height / 2;

                        Vector2 sphUV = GetSphericalUV(vertices[vi] - pp);
                        uvs[vi] = new Vector2(1 - lon * invSegmentsMinusOne, sphUV.y);

                        //BL
                        vertices[vi + 1] = new Vector3(s11, sin2, c01) * radius + pp;
                        vertices[vi + 1].y += height / 2;

                        sphUV = GetSphericalUV(vertices[vi + 1] - pp);
                        uvs[vi + 1] = new Vector2(1 - lon * invSegmentsMinusOne, sphUV.y);

                        //TR
                        vertices[vi + 2] = new Vector3(s20, sin, c11) * radius + pp;
                        vertices[vi + 2].y += height / 2;

                        sphUV = GetSphericalUV(vertices[vi + 2] - pp);
                        uvs[vi + 2] = new Vector2(1 - (lon + 1) * invSegmentsMinusOne, sphUV.y);
                        
                        //BR
                        vertices[vi + 3] = new Vector3(s21, sin2, c1) * radius + pp;
                        vertices[vi + 3].y += height / 2;

                        sphUV = GetSphericalUV(vertices[vi + 3] - pp);
                        uvs[vi + 3] = new Vector2(1 - (lon + 1) * invSegmentsMinusOne, sphUV.y);

                        // The winding matches the vertex-normal branch, BL-TR-TL then BR-TR-BL,
                        // and vi advances by four per quad.
                        triangles[line0] = vi + 1;
                        triangles[line0 + 1] = vi + 2;
                        triangles[line0 + 2] = vi;
                        triangles[line0 + 3] = vi + 3;
                        triangles[line0 + 4] = vi + 2;
                        triangles[line0 + 5] = vi + 1;

                        line0 = line0 + 6;
                        vi = vi + 4;
                    }
                }

                // Each side gets its own pair of columns at angles k and k+1, interleaved per
                // level as (left, right), so a side's block is 2*(heightSegments+1) long. The
                // averaged direction m is stored as the normal, though RecalculateNormals later
                // replaces it.
                if (height > 0)
                {
                    cvi = vertCount;
                    cti = triCount;
                    float sliceHeight = height / (float)heightSegments;

                    Vector3 tHeight = new Vector3(0, -height / 2, 0);
                    float y = Mathf.Sin(Mathf.PI * (midRingInd - 1) * invRingsMinusOne);

                    for (int k = 0; k < sides; k++)
                    {
                        Vector3 n = new Vector3(Mathf.Sin(2 * Mathf.PI * k * invSegmentsMinusOne) * y, 0, Mathf.Cos(2 * Mathf.PI * k * invSegmentsMinusOne) * y);
                        Vector3 n1 = new Vector3(Mathf.Sin(2 * Mathf.PI * (k + 1) * invSegmentsMinusOne) * y, 0, Mathf.Cos(2 * Mathf.PI * (k + 1) * invSegmentsMinusOne) * y);
                        float sh = 0;
                        int ci = cvi;

                        Vector3 m = (n + n1).normalized;

                        for (int i = 0; i <= heightSegments; i++)
                        {
                            vertices[cvi] = tHeight + n * radius + new Vector3(0, sh, 0) + pp;
                            vertices[cvi + 1] = tHeight + n1 * radius + new Vector3(0, sh, 0) + pp;

                            normals[cvi] = m;
                            normals[cvi + 1] = m;
                            Vector2 sphUV = GetSphericalUV(vertices[cvi] - pp);
                            
                            // Both vertices of a pair take v from the left one. They share a
                            // height and a distance from the axis, so the mapping would give them
                            // equal v anyway.
                            uvs[cvi] = new Vector2(1 - k * invSegmentsMinusOne, sphUV.y);
                            uvs[cvi + 1] = new Vector2(1 - (k + 1) * invSegmentsMinusOne, sphUV.y);
                            
                            cvi = cvi + 2;
                            sh = sh + sliceHeight;
                        }
                     
                        for (int i = 0; i < heightSegments; i++)
                        {
                            // Cell i uses the pair at ci and the pair above it at ci+2: (left,
                            // right, upper right) and (upper right, upper left, left).
                            triangles[cti] = ci;
                            triangles[cti + 1] = ci + 1;
                            triangles[cti + 2] = ci + 3;
                            triangles[cti + 3] = ci + 3;
                            triangles[cti + 4] = ci + 2;
                            triangles[cti + 5] = ci;
                            cti = cti + 6;
                            ci = ci + 2;
                        }   
                    }
                }


                // In face mode vi runs on sequentially, so no row shift is needed here, unlike the
                // vertex-normal branch.
                for (var lat = (midRingInd - 1); lat < ringCount - 1; lat++)
                {
                    var sin = Mathf.Cos(-Mathf.PI * 2 + Mathf.PI * lat * invRingsMinusOne);
                    var sin2 = Mathf.Cos(-Mathf.PI * 2 + Mathf.PI * (lat + 1) * invRingsMinusOne);

                    var y = Mathf.Sin(Mathf.PI * lat * invRingsMinusOne);
                    var y2 = Mathf.Sin(Mathf.PI * (lat + 1) * invRingsMinusOne);

                    for (var lon = 0; lon < segCount - 1; lon++)
                    {
                        float sin1 = Mathf.Sin(2 * Mathf.PI * lon * invSegmentsMinusOne);
                        float sin11 = Mathf.Sin(2 * Mathf.PI * (lon + 1) * invSegmentsMinusOne);

                        float cos = Mathf.Cos(2 * Mathf.PI * lon * invSegmentsMinusOne);
                        float cos1 = Mathf.Cos(2 * Mathf.PI * (lon + 1) * invSegmentsMinusOne);

                        float s10 = sin1 * y;
                        float s20 = sin11 * y;
                        float s11 = sin1 * y2;
                        float s21 = sin11 * y2;

                        float c0 = Mathf.Cos(2 * Mathf.PI * lon * invSegmentsMinusOne) * y;
                        float c11 = cos1 * y;
                        float c01 = cos * y2;
                        float c1 = cos1 * y2;


                        //TL
                        vertices[vi] = new Vector3(s10, sin, c0) * radius + pp;
                        vertices[vi].y -= height / 2;

                        Vector2 sphUV = GetSphericalUV(vertices[vi] - pp);
                        uvs[vi] = new Vector2(1 - lon * invSegmentsMinusOne, sphUV.y);

                        //BL
                        vertices[vi + 1] = new Vector3(s11, sin2, c01) * radius + pp;
                        vertices[vi + 1].y -= height / 2;

                        sphUV = GetSphericalUV(vertices[vi + 1] - pp);
                        uvs[vi + 1] = new Vector2(1 - lon * invSegmentsMinusOne, sphUV.y);

                        //TR
                        vertices[vi + 2] = new Vector3(s20, sin, c11) * radius + pp;
                        vertices[vi + 2].y -= height / 2;

                        sphUV = GetSphericalUV(vertices[vi + 2] - pp);
                        uvs[vi + 2] = new Vector2(1 - (lon + 1) * invSegmentsMinusOne, sphUV.y);

                        //BR
                        vertices[vi + 3] = new Vector3(s21, sin2, c1) * radius + pp;
                        vertices[vi + 3].y -= height / 2;

                        sphUV = GetSphericalUV(vertices[vi + 3] - pp);
                        uvs[vi + 3] = new Vector2(1 - (lon + 1) * invSegmentsMinusOne, sphUV.y);

                        triangles[line0] = vi + 1;
                        triangles[line0 + 1] = vi + 2;
                        triangles[line0 + 2] = vi;
                        triangles[line0 + 3] = vi + 3;
                        triangles[line0 + 4] = vi + 2;
                        triangles[line0 + 5] = vi + 1;

                        line0 = line0 + 6;
                        vi = vi + 4;
                    }
                }
            }

            //assembling mesh
            mesh.vertices = vertices;
            mesh.normals = normals;
            mesh.uv = uvs;
            mesh.triangles = triangles;
            // For face normals this recomputes every normal from the triangles, the cylinder's
            // included. No vertex is shared between quads, so each quad's normals depend only on
            // its own two triangles.
            if (normalsType == NormalsType.Face) mesh.RecalculateNormals();

            mesh.RecalculateBounds();
            MeshUtils.CalculateTangents(mesh);

            stopWatch.Stop();
            // Elapsed time in whole milliseconds, returned as a float.
            return stopWatch.ElapsedMilliseconds;
        }

        /// <summary>
        /// Maps a point's direction to (u, v) with v = 0.5 + asin(y)/pi, so the top pole gives 1,
        /// the equator 0.5 and the bottom pole 0. Callers here use only v.
        /// </summary>
        private static Vector2 GetSphericalUV(Vector3 pnt)
        {
            var dir = pnt.normalized;
            return new Vector2(0.5f + Mathf.Atan2(dir.z, dir.x) / (Mathf.PI * 2), 1.0f - (0.5f - Mathf.Asin(dir.y) / Mathf.PI));
        }
    }
}
