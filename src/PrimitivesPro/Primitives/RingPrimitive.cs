/*
 * Fills the mesh with a flat ring in the XZ plane facing +Y. A first pass places an inner and an
 * outer vertex for each segment around the circle, and a second pass joins each pair to the next
 * as a quad, with the last quad wrapping back to the first pair. Returns the elapsed build time in
 * milliseconds.
 */
using UnityEngine;
using System.Diagnostics;
using Debug=UnityEngine.Debug;

namespace PrimitivesPro.Primitives
{
	/// <summary>
	/// Generates ring.
	/// </summary>
	public class RingPrimitive : Primitive
	{
		/// <summary>
		/// Generate ring geometry for target mesh with parameters specified.
		/// </summary>
		/// <param name="mesh">Target Mesh to be filled with geometry.</param>
		public static float GenerateGeometry(Mesh mesh, float radius0, float radius1, int segments)
		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			
			radius0 = Mathf.Clamp(radius0,0.0f,100.0f);
			radius1 = Mathf.Clamp(radius1,0.0f,100.0f);
			segments = Mathf.Clamp(segments,3,100);
			mesh.Clear();
			int vcount = segments * 2;
			int trisCount = segments *2;
			if(vcount>60000)
			{
				Debug.LogError("Too much vertices!");
				return 0;
			}
			
			Vector3[] vertices = new Vector3[vcount];
			Vector3[] normals = new Vector3[vcount];
			Vector2[] uv = new Vector2[vcount];
			int[] tris = new int[trisCount*3];
			
			int vertIndex = 0;
			for(int i=0;i<segments;i++)
			{
				float angle = (float)i/(float)segments * Mathf.PI*2.0f;
				Vector3 pos = new Vector3(Mathf.Sin(angle),0.0f,Mathf.Cos(angle));
				// k scales the inner UV radius so UV space keeps the ring's proportions. The outer
				// edge sits on a circle of radius 0.5 around (0.5,0.5); with radius0=1 and
				// radius1=2 the inner edge lands on radius 0.25.
				float k = 0.5f * (radius0/radius1);
				Vector2 dir1 = new Vector2(pos.x*0.5f,pos.z*0.5f),dir0 = new Vector2(pos.x*k,pos.z*k);
				Vector2 center = new Vector2(0.5f,0.5f);
				
				// Even indices hold the inner edge and odd indices the outer edge, so segment i
				// owns vertices 2i and 2i+1.
				vertices[vertIndex] = new Vector3(pos.x*radius0,0.0f,pos.z*radius0);
				normals[vertIndex] = new Vector3(0.0f,1.0f,0.0f);
				uv[vertIndex] = center+dir0;
				
				vertices[vertIndex+1] = new Vector3(pos.x*radius1,0.0f,pos.z*radius1);
				normals[vertIndex+1] = new Vector3(0.0f,1.0f,0.0f);
				uv[vertIndex+1] = center+dir1;
				
				vertIndex+=2;
			}
			
			int prevVert = 0;
			int index = 0;
			for(int i=0;i<segments;i++)
			{
				tris[index] = prevVert;//0
				tris[index+1] = prevVert+1;//1
				
				tris[index+2] = prevVert+3;//3
				
				tris[index+3] = prevVert+2;//2
				
				tris[index+4] = prevVert;//0
				tris[index+5] = prevVert+3;//3
				
				// The final segment's next pair would start at index 2*segments, past the array,
				// so it is redirected to pair 0 and 1. With 3 segments the last quad becomes
				// triangles (4,5,1) and (0,4,1).
				if(i==segments-1)
				{
					tris[index+2] = 1;//1
					
					tris[index+3] = 0;//0
					
					
					tris[index+5] = 1;//1
				}
				
				
				
				prevVert +=2;
				index +=6;
			}
			
			mesh.vertices = vertices;
			mesh.normals = normals;
			mesh.uv = uv;
			mesh.triangles = tris;
			mesh.RecalculateBounds();
			MeshUtils.CalculateTangents(mesh);
			stopwatch.Stop();
			return stopwatch.ElapsedMilliseconds;
		}
	}
}
