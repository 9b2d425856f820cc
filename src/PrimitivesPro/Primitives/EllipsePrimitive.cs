/*
 * Builds a flat ellipse in the XZ plane facing +Y, as a triangle fan around a centre vertex, and
 * returns the build time in milliseconds. radius0 runs along x and radius1 along z.
 */
using UnityEngine;
using System.Diagnostics;

namespace PrimitivesPro.Primitives
{  
    public class EllipsePrimitive : Primitive
    {
        public EllipsePrimitive() { }

        public static float GenerateGeometry(Mesh mesh, float radius0, float radius1, int segments)
        {
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            radius0 = Mathf.Clamp(radius0, 0, 100);
            radius1 = Mathf.Clamp(radius1, 0, 100);
            segments = Mathf.Clamp(segments, 3, 100);

            mesh.Clear();

            int vc = 1+ segments;
            int tc = segments;


            if(vc > 60000) {UnityEngine.Debug.LogError("Too much vertices!"); return 0;}

            var vertices = new Vector3[vc];
            var normals = new Vector3[vc];
            var uvs = new Vector2[vc];
            var triangles = new int[tc * 3];


            int i;
            float angle;
            Vector3 nf;

            for(i = 0; i < segments; i++)
            {
                angle = ((float)i / (float)segments)*Mathf.PI*2;

                nf = new Vector3 (Mathf.Sin(angle), 0, Mathf.Cos(angle));
                vertices[i] = new Vector3(nf.x * radius0, 0f, nf.z * radius1);
                normals[i] = new Vector3(0, 1, 0);

                float ratio = radius0 / radius1;
                
                // Around the centre 0.5, u is stretched by radius0/radius1 and v by its inverse.
                uvs[i] = new Vector2(0.5f + nf.x * 0.5f * ratio, 0.5f + nf.z * 0.5f *1.0f/ratio);
            }

            // The centre vertex follows the rim, at index segments.
            vertices[segments] = new Vector3(0, 0, 0);
            normals[segments] = new Vector3(0, 1, 0);
            uvs[segments] = new Vector2(0.5f, 0.5f);

            int ind = 0;
            int ln = 0;

            for(int n = 0; n< segments; n++)
            {
                triangles[ln] = ind; 
                triangles[ln +1] = ind + 1; 
                triangles[ln +2] = segments;

                // The last triangle wraps back to rim vertex 0. With 3 segments the fan is
                // (0,1,3), (1,2,3), (2,0,3).
                if(n == segments - 1)
                {
                    triangles[ln +1] = 0;
                }
                
                ind++;
                ln = ln + 3;
            }            

            mesh.vertices = vertices;
            mesh.normals = normals;
            mesh.uv = uvs;
            mesh.triangles = triangles;
            mesh.RecalculateBounds();
            MeshUtils.CalculateTangents(mesh);

            stopWatch.Stop();
            return stopWatch.ElapsedMilliseconds;
        }
    }    
}
