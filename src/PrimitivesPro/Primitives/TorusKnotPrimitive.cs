/*
 * Sweeps a circular tube along a (P,Q) torus knot curve. Each step samples the curve, builds a
 * frame from the previous point and writes a ring of tube vertices, and quads link each ring to
 * the next. The highest and lowest heights seen drive the pivot shift. Returns the build time in
 * milliseconds.
 */
using UnityEngine;
using System;
using System.Diagnostics;
using Debug=UnityEngine.Debug;

namespace PrimitivesPro.Primitives
{
	/// <summary>
	/// Generates torus knot.
	/// </summary>
	public class TorusKnotPrimitive : Primitive
	{
		/// <summary>
		/// Generate torus knot geometry for target mesh with parameters specified.
		/// </summary>
		/// <param name="mesh">Target Mesh to be filled with geometry.</param>
		public static float GenerateGeometry(Mesh mesh, float torusRadius,float coneRadius,int torusSegments, int coneSegments, int P,int Q, NormalsType normalsType,PivotPosition pivotPosition)
		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			
			torusRadius = Mathf.Clamp(torusRadius,0.0f,100.0f);
			coneRadius = Mathf.Clamp(coneRadius,0.0f,100.0f);
			torusSegments = Mathf.Clamp(torusSegments,3,250);
			coneSegments = Mathf.Clamp(coneSegments,3,100);
			P = Mathf.Clamp(P,1,20);
			Q = Mathf.Clamp(Q,1,20);
			mesh.Clear();
			
			int trisCount = 2 * coneSegments * torusSegments;
			int vcount = 0;
			if(normalsType == NormalsType.Smooth)
				 vcount = (torusSegments + 1) * (coneSegments + 1);
			else
				vcount = trisCount*3;
			if(vcount>60000)
			{
				Debug.LogError("Too much vertices!");
				return 0;
			}
			
			Vector3[] vertices = new Vector3[vcount];
			Vector3[] normals = new Vector3[vcount];
			Vector2[] uv = new Vector2[vcount];
			int[] tris = new int[trisCount*3];
			
			
			float knotTheta = 0.0f;
			float dKnotTheta = 2.0f * Mathf.PI / torusSegments;
			
			Vector3 prevPoint=new Vector3();
			Vector3 point=new Vector3();
			int vertIndex = 0;
			int triIndex = 0;
			float minH = float.MaxValue;
			float maxH = float.MinValue;
			// i=0 only seeds prevPoint, and i=1..torusSegments+1 write rings 0..torusSegments, so
			// each strip links to the ring written one step later. Because P and Q are integers,
			// the final ring repeats the first ring's position and closes the knot.
			for (int i = 0; i <= torusSegments + 1; i++)
			{
				knotTheta += dKnotTheta;
				
				// get next point, first ignore the first segment
				float knotR = torusRadius * 0.5f * (2.0f + Mathf.Sin(Q * knotTheta));
				
				prevPoint = point;
				// knotR swings between 0.5 and 1.5 times torusRadius with Q, while P sets how many
				// turns the curve makes around the vertical axis.
				point.x = knotR * Mathf.Cos(P * knotTheta);
				point.y = knotR * Mathf.Cos(Q * knotTheta);
				point.z = knotR * Mathf.Sin(P * knotTheta);
				
				if (i > 0)
				{
					// determine the direction, normal is roughly parallel to center point
					Vector3 delta = point - prevPoint;
					// point+prevPoint points roughly away from the origin. Crossing the tangent
					// delta with it gives a binormal, and crossing again gives normalVec, which is
					// perpendicular to the tangent, so each tube ring lies across the curve.
					Vector3 ndelta = point + prevPoint;
					Vector3 crossProduct = Vector3.Cross(delta, ndelta);
					Vector3 normalVec = Vector3.Cross(crossProduct, delta);
					normalVec.Normalize();
					crossProduct.Normalize();
					
					float angle = 0.0f;
					float dAngle = 2.0f * Mathf.PI / coneSegments;
					for (int j = 0; j <= coneSegments; j++)
					{
						// The angle is incremented before use, so j runs from dAngle to 2π+dAngle.
						// The last vertex therefore repeats the first, giving the v=1 seam.
						angle += dAngle;
						
						float x = coneRadius * Mathf.Sin(angle);
						float y = coneRadius * Mathf.Cos(angle);
						
						Vector3 deltaR = normalVec * x + crossProduct * y;
						vertices[vertIndex] = point + deltaR;
						normals[vertIndex] = deltaR.normalized;
						
						uv[vertIndex] = new Vector2((float)(i - 1) / torusSegments, (float)j / coneSegments);
						
						if(vertices[vertIndex].y<minH)
							minH = vertices[vertIndex].y;
						if(vertices[vertIndex].y>maxH)
							maxH = vertices[vertIndex].y;
						
						vertIndex++;
					}
					
					if (i <= torusSegments)
					{
						// idxBase1 is ring i-1, which was just written, and idxBase2 is ring i,
						// which the next iteration writes.
						int idxBase1 = (i - 1) * (coneSegments + 1);
						int idxBase2 = i * (coneSegments + 1);
						int qj = 0;
						for (int j = 0; j < coneSegments; j++)
						{
							tris[triIndex+0] = idxBase2 + qj;
							tris[triIndex+1] = idxBase1 + 1 + qj;
							tris[triIndex+2] = idxBase1 + qj;
							tris[triIndex+3] = idxBase2 + 1 + qj;
							tris[triIndex+4] = idxBase1 + 1 + qj;
							tris[triIndex+5] = idxBase2 + qj;
							triIndex += 6;
							qj++;
						}
					}
				}
			}
			
			if(pivotPosition!=PivotPosition.Center)
			{
				// Bottom shifts by -minH so the lowest tube vertex sits at y=0, and Top shifts by
				// -maxH so the highest one does.
				float h = (pivotPosition==PivotPosition.Botttom)?-minH:-maxH;
				for(int i=0;i<vertices.Length;i++)
				{
					vertices[i].y+=h;
				}
			}
			
			if(normalsType==NormalsType.Face)
				MeshUtils.DuplicateSharedVertices(ref vertices,ref uv,tris,-1);
			
			mesh.vertices = vertices;
			mesh.triangles = tris;
			if(normalsType == NormalsType.Smooth)
				mesh.normals = normals;
			else
				mesh.RecalculateNormals();
			mesh.uv = uv;
			mesh.RecalculateBounds();
			MeshUtils.CalculateTangents(mesh);
			
			stopwatch.Stop();
			return stopwatch.ElapsedMilliseconds;
		}
	}
}
