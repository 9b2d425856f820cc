/*
 * Builds a cone or truncated cone into a Unity Mesh and returns the build time in milliseconds.
 * radius0 is the ring at the base (y = 0) and radius1 the ring at the top (y = height). The side
 * is a grid of sides columns by heightSegments rows, stored first in the arrays. It uses shared,
 * seam-duplicated vertices for vertex normals or unshared per-side column pairs for face normals.
 * Both caps are then written after vertCount and triCount as triangle fans, and the pivot option
 * only shifts everything vertically.
 */
using UnityEngine;
using System.Diagnostics;

namespace PrimitivesPro.Primitives
{  
    public class ConePrimitive : Primitive
    {
        public ConePrimitive() { }


        /// <summary>
        /// Returns 0 when the vertex budget is exceeded, by which point the mesh has already been
        /// cleared.
        /// </summary>
        public static float GenerateGeometry(Mesh mesh, float radius0, float radius1, float height, int sides, int heightSegments,  NormalsType normalsType, PivotPosition pivotPosition)
        {
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            mesh.Clear();
            radius0 = Mathf.Clamp(radius0, 0, 100);
            radius1 = Mathf.Clamp(radius1, 0, 100);
            height = Mathf.Clamp(height, 0, 100);
            // At least 3 sides and 1 height segment, so the angle fractions and slice steps never
            // divide by zero.
            sides = Mathf.Clamp(sides, 3, 100);
            heightSegments = Mathf.Clamp(heightSegments, 1, 100);



            //vertices calculation

            int vertCount = 0; // for mesh's vertices

            // Two triangles per side cell in both normal modes.
            int triCount = sides * 6 * heightSegments;

            // Each side adds a bottom and a top rim vertex, and each cap adds one centre vertex.
            // Each side also contributes one triangle to each cap fan.
            int capVertCount = 2 * (sides + 1); // for both caps
            int capTriCount = 2 * (3 * sides); // -"-


            if (normalsType == NormalsType.Face)
            {
                // Face normals use two vertices per height level per side,
                // sides*2*(heightSegments+1). Vertex normals use sides+1 columns, the last
                // repeating the first at angle 2*pi so u can reach 1.
                vertCount = sides * (4 + (heightSegments - 1) * 2);
            }
            else
            {
                vertCount = (sides + 1) * (heightSegments + 1);
            }

            if (vertCount + capVertCount > 60000) { UnityEngine.Debug.LogError("Too much vertices!"); return 0; }

            var vertices = new Vector3[vertCount + capVertCount];
            var normals = new Vector3[vertCount + capVertCount];
            var uvs = new Vector2[vertCount + capVertCount];
            var triangles = new int[triCount + capTriCount];


            //internal vars
           
            Vector3 o = Vector3.zero;

            float slew;
            // slew is the slant length from base edge to top edge: radius0 1, radius1 0 and height
            // 1 give sqrt(2).
            Vector3 slope = (o + new Vector3(radius0, 0, 0)) - (new Vector3(o.x + radius1, o.y + height, o.z));
            slew = slope.magnitude;

            Vector3 pp = Vector3.zero;

            // The default pivot leaves the base at y = 0. Center lowers the cone by half its
            // height and Top by its full height.
            switch (pivotPosition)
            {
                case PivotPosition.Center:
                    {
                        pp = new Vector3(0, -height / 2, 0);
                    }
                    break;
                case PivotPosition.Top:
                    {
                        pp = new Vector3(0, -height, 0);
                    }
                    break;
            }


            if (normalsType == NormalsType.Face)
            {
                int vi = 0; // actual vertex index
                int line1 = 0; //triangles generating pointers

                // Each base vertex climbs the side along the unit slope direction in steps of
                // slew/heightSegments and reaches the top ring after heightSegments steps. In the
                // example above it moves from (1,0,0) by sqrt(2) along (-1,1,0)/sqrt(2) to the
                // apex (0,1,0).
                float sliceHeight = slew / heightSegments;

                for (int i = 0; i < sides; i++)
                {
                    float angle = (float)i / (float)sides * Mathf.PI * 2;
                    Vector3 nf = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
                    Vector3 normal0 = nf.normalized;

                    // next vertex normal
                    float angle1 = (float)(i + 1) / (float)sides * Mathf.PI * 2;
                    Vector3 nf1 = new Vector3(Mathf.Cos(angle1), 0, Mathf.Sin(angle1));
                    Vector3 normal1 = nf1.normalized;

                    float sh = 0;

                    int vil = vi;
                    Vector3 slope0 = o + new Vector3(0, height, 0) + normal0 * radius1 - (o + normal0 * radius0);
                    Vector3 slopeN = o + new Vector3(0, height, 0) + normal1 * radius1 - (o + normal1 * radius0); ;
                    slope0.Normalize();
                    slopeN.Normalize();



                    // Both columns of a side share one normal halfway between their directions, so
                    // each side is flat-shaded around the axis. That normal has y = 0.
                    Vector3 triNorm = normal0 + normal1;
                    Vector3 normalTriangle = triNorm.normalized;
                    // one curved quad at a time
                    for (int k = 0; k <= heightSegments; k++)
                    {
                        // two triangles per quad

                        // make vertices first
                        vertices[vi] = o + normal0 * radius0 + slope0 * sh + pp;
                        vertices[vi + 1] = o + normal1 * radius0 + slopeN * sh + pp;

                        normals[vi] = normalTriangle;
                        normals[vi + 1] = normalTriangle;

                        // u runs from i/sides to (i+1)/sides across the side, and v runs from 0 at
                        // the base to 1 at the top.
                        uvs[vi] = new Vector2(i / (float)sides, k / (float)heightSegments);
                        uvs[vi + 1] = new Vector2((i + 1) / (float)sides, k / (float)heightSegments);

                        // next quad
                        vi = vi + 2;
                        sh = sh + sliceHeight; // shifting qued's height
                    }

                     // A side's vertices alternate left and right per level starting at vil, so
                     // each cell uses vil, vil+1 and the pair above at vil+2, vil+3.
                     for (int k = 0; k < heightSegments; k++)
                     {
                         triangles[line1] = vil;
                         triangles[line1 + 1] = vil +2;
                         triangles[line1 + 2] = vil +1;

                         triangles[line1 + 3] = vil+2;
                         triangles[line1 + 4] = vil+3;
                         triangles[line1 + 5] = vil+1;
                        
                         line1 = line1 + 6;
                         vil = vil +2;
                     }
                }
            }
            else
            {
                int line1 = 0;
                int line0 = 0;
                int vi = 0;

                float sliceHeight = slew / heightSegments;

                for (int i = 0; i <= sides; i++)
                {
                    float angle = (float)i / (float)sides * Mathf.PI * 2;

                    Vector3 nf = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
                    Vector3 normal = nf.normalized;

                    // With vertex normals, the whole column shares the horizontal radial direction
                    // as its normal.
                    Vector3 slope1 = o + new Vector3(0,height, 0) + normal * radius1 - (o + normal * radius0);
                    slope1.Normalize();


                    float sh = 0;

                    // one curved quad at a time
                    for (int k = 0; k <= heightSegments; k++)
                    {
                        vertices[vi] = o + normal * radius0 + slope1 * sh + pp;
                        normals[vi] = normal;
                        uvs[vi] = new Vector2(i / (float)sides, k /(float)heightSegments);

                        // next quad
                        vi++;
                        sh = sh + sliceHeight; // shifting qued's height

                    }

                }


                // triangles order
                for (int i = 0; i < sides; i++)
                {
                    // line1 is the current column and idh the same level of the next column. The
                    // extra line1++ skips each column's top vertex, which starts no cell.
                    int idh = (i + 1) * (heightSegments + 1);
                    for (int k = 0; k < heightSegments; k++)
                    {
                        triangles[line0] = line1;
                        triangles[line0 + 1] = line1 + 1;
                        triangles[line0 + 2] = idh;

                        triangles[line0 + 3] = idh;
                        triangles[line0 + 4] = line1 + 1;
                        triangles[line0 + 5] = idh + 1;
                        line0 = line0 + 6;
                        line1++;
                        idh++;
                    }
                    line1++;

                }
            }

                //caps generation
                int id = vertCount;
                // Cap vertices start at vertCount as (bottom, top) rim pairs, one pair per side,
                // followed by the bottom and top centres at vertCount+2*sides and
                // vertCount+2*sides+1. Rim UVs project the direction onto a disc centred at (0.5,
                // 0.5).
                int ifc = triCount;
                int temp = id;

                for (int i = 0; i < sides; i++)
                {
                    float angle = (float)i / (float)sides * Mathf.PI * 2;

                    Vector3 nf = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
                    Vector3 normal = nf.normalized;

                    vertices[id] = o + normal * radius0 + pp;
                    normals[id] = new Vector3(0, -1, 0);

                    vertices[id + 1] = o + normal * radius1 + new Vector3(0, height, 0) + pp;
                    normals[id + 1] = new Vector3(0, 1, 0);

                    Vector2 normUV = new Vector2(normal.x * 0.5f, normal.z * 0.5f);
                    Vector2 uvPoint = new Vector2(0.5f, 0.5f);
                    uvs[id + 0] = uvPoint + normUV;
                    uvs[id + 1] = uvPoint + normUV;

                    id = id + 2;
                }

                //base cap
                vertices[id] = o + new Vector3(0, 0, 0) + pp;
                vertices[id + 1] = o + new Vector3(0, height, 0) + pp;
                normals[id] = new Vector3(0, -1, 0);
                normals[id + 1] = new Vector3(0, 1, 0);
                uvs[id] = (new Vector2(0.5f, 0.5f));
                uvs[id + 1] = (new Vector2(0.5f, 0.5f));
                id = id + 2;

                // Each side fans to its centre: bottom as (rim i, rim i+1, centre) and top as (rim
                // i, centre, rim i+1), reversed so the caps face opposite ways. The last side
                // wraps: with sides 3, side 2 pairs vertCount+4 with vertCount and vertCount+5
                // with vertCount+1.
                for (int i = 0; i < sides; i++)
                {
                    triangles[ifc] = temp;
                    triangles[ifc + 2] = id - 2;
                    triangles[ifc + 3] = temp + 1;
                    triangles[ifc + 4] = id - 1;
                    if (i == sides - 1)
                    {
                        triangles[ifc + 1] = vertCount;
                        triangles[ifc + 5] = vertCount + 1;
                    }
                    else
                    {
                        triangles[ifc + 1] = temp + 2;
                        triangles[ifc + 5] = temp + 3;
                    }
                    ifc = ifc + 6;
                    temp = temp + 2;
                }

            


            //assembling mesh
            mesh.vertices = vertices;
            mesh.normals = normals;
            mesh.uv = uvs;
            mesh.triangles = triangles;
            mesh.RecalculateBounds();
            // Tangents are computed once normals, UVs and triangles are all in place.
            MeshUtils.CalculateTangents(mesh);

            stopWatch.Stop();

            return stopWatch.ElapsedMilliseconds;

        }
    }
}
