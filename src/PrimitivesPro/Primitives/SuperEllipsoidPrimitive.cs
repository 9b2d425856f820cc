/*
 * Builds a superellipsoid on a latitude/longitude grid. Each vertex is placed with sign-keeping
 * powers of sines and cosines, so n1 shapes the vertical profile and n2 the horizontal one. Grid
 * vertices are written first, with pole and seam fix-ups, and then two triangles per cell. Face
 * mode splits vertices and recomputes normals, while smooth mode computes vertex normals and
 * matches them across the seam. Returns the build time in milliseconds.
 */
using UnityEngine;
using System.Diagnostics;
using Debug=UnityEngine.Debug;

namespace PrimitivesPro.Primitives
{
	/// <summary>
	/// Generates Super Ellipsoid.
	/// </summary>
	public class SuperEllipsoidPrimitive : Primitive
	{
		/// <summary>
		/// Generate super ellipsoid geometry for target mesh with parameters specified.
		/// </summary>
		/// <param name="mesh">Target Mesh to be filled with geometry.</param>
		public static float GenerateGeometry(Mesh mesh, float width,float height,float length, int segments, float n1, float n2, NormalsType normalsType,PivotPosition pivotPosition)
		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			
			width = Mathf.Clamp(width,0.0f,100.0f);
			length = Mathf.Clamp(length,0.0f,100.0f);
			height = Mathf.Clamp(height,0.0f,100.0f);
			
			segments = Mathf.Clamp(segments,1,100);
			n1 = Mathf.Clamp(n1,0.01f,5.0f);
			n2 = Mathf.Clamp(n2,0.01f,5.0f);
			
			mesh.Clear();

			// The user value s becomes 4·s+4 columns and half that many rows. For example, s=1
			// gives 8 columns, 9·5=45 vertices and 192 indices.
			segments = segments*4 -1;
			
			segments+=5;
			int vcount = (segments + 1) * (segments/2 + 1);
			int triCount = segments*(segments/2)*3*2;
			if(normalsType==NormalsType.Face) vcount = triCount;
			if(vcount > 60000)
			{
				Debug.LogError("Too much vertices!");
				return 0;
			}
			
			Vector3[] vertices = new Vector3[vcount];
			Vector2[] uv = new Vector2[vcount];
			int[] tris = new int[triCount];
			
			Vector3 off = Vector3.zero;
			switch (pivotPosition) {
			case PivotPosition.Botttom:
				off = new Vector3(0f,height,0f);  
				break;
			case PivotPosition.Top:
				off = new Vector3(0f,-height,0f);
				break;
			}
			for (int i = 0; i <= segments/2; ++i)
			{
				for (int j = 0; j <= segments; ++j)
				{
					int ind = i*(segments+1)+j;
					
					// lat sweeps from 0 to 2π across the columns, and lon from -π/2 to π/2 up the
					// rows.
					float lat = (float)j * 2*Mathf.PI / segments;
					float lon = -Mathf.PI * 0.5f + Mathf.PI * i / (float)(segments/2.0f) ;
					
					vertices[ind].x = RPower(Mathf.Cos(lon),n1)*RPower(Mathf.Cos(lat),n2)*width;
					vertices[ind].z = RPower(Mathf.Cos(lon),n1)*RPower(Mathf.Sin(lat),n2)*length;
					vertices[ind].y = RPower(Mathf.Sin(lon),n1)*height;
					
					// u is the vertex's azimuth remapped to [0,1). v is 0.5 plus its elevation
					// angle divided by π, which falls in [0,1].
					uv[ind].x = Mathf.Atan2(vertices[ind].z, vertices[ind].x) / 2.0f / Mathf.PI;
					if(uv[ind].x < 0)
						uv[ind].x = 1.0f + uv[ind].x;
					
					uv[ind].y = 0.5f + Mathf.Atan2(vertices[ind].y, Mathf.Sqrt(vertices[ind].x*vertices[ind].x+vertices[ind].z*vertices[ind].z)) / Mathf.PI;
					
					// Pole rows are forced to the exact points (0,±height,0). The top pole borrows
					// u from the row below it, and the bottom row gets u from the row above after
					// this loop.
					if(i==0)
					{
						vertices[ind].x = 0f;
						vertices[ind].y = -height;
						vertices[ind].z = 0f;
						
						uv[ind].y = 0f;
						uv[ind].x = 0f;
					}
					if(i==segments/2)
					{
						vertices[ind].x = 0f;
						vertices[ind].y = height;
						vertices[ind].z = 0f;
						
						uv[ind].y = 1f;
						uv[ind].x = uv[(i-1)*(segments+1)+j].x;
					}
					// The last column copies x and z from the first column, so the seam closes
					// exactly while keeping its own u of 1.
					if(j==segments)
					{
						vertices[ind].x = vertices[i*(segments+1)].x;
						vertices[ind].z = vertices[i*(segments+1)].z;
						
						uv[ind].x = 1.0f;
					}
					
					vertices[ind] += off;
				}
			}
			
			for (int j = 0; j <= segments; ++j)
			{
				int ind = segments+1+j;
				uv[j].x = uv[ind].x;
			}
			
			int index = 0;
			
			for (int i = 0; i < segments / 2; ++i)
			{
				for (int j = 0; j < segments; ++j)
				{
					
					int current = i*(segments+1)+j;
					int next = i*(segments+1)+(j+1);
					
					int nexti = (i+1)*(segments+1)+(j+1);
					int currenti = (i+1)*(segments+1)+j;
					
					tris[index] = nexti;
					tris[index+1] = next;
					tris[index+2] = current;
					
					tris[index+3] = currenti;
					tris[index+4] = nexti;
					tris[index+5] = current;
					
					index+=6;
				}
			}
			
			if(normalsType==NormalsType.Face)
				MeshUtils.DuplicateSharedVertices(ref vertices,ref uv,tris,-1);
			
			mesh.vertices = vertices;
			mesh.uv = uv;
			mesh.triangles = tris;
			if(normalsType==NormalsType.Face)
				mesh.RecalculateNormals();
			else
			{
				Vector3[] normals = null;
				MeshUtils.ComputeVertexNormals(vertices,tris,out normals);
				// Copy the normals of the base corner to the last vertex of each ring
				for (int i=0; i<(segments/2); ++i)
				{
					// First index of base corner
					int a = (i + 0) * (segments+1);
					
					// Last index of base corner
					int b = (i + 0) * (segments+1) + segments;
					
					normals[b] = normals[a];
				}
				
				mesh.normals = normals;
			}
			mesh.RecalculateBounds();
			MeshUtils.CalculateTangents(mesh);
			stopwatch.Stop();
			return stopwatch.ElapsedMilliseconds;
		}
		
		/// <summary>
		/// Returns power of the v to the n (in a good manner).
		/// </summary>
		private static float RPower(float v, float n)
		{
			// Keeps the sign of v: RPower(-0.5,2) gives -0.25, where Mathf.Pow would give 0.25.
			// For fractional n it also avoids the NaN that Pow returns for a negative base.
			if(v>=0)
				return Mathf.Pow(v,n);
			else
				return -Mathf.Pow(-v,n);
		}
	}
}
