/*
 * Builds a UV sphere that can be cut off above a given height, hollowed with an inner shell and
 * shifted to a chosen pivot. The first loop finds how many latitude rings survive the cut, and
 * those counts size every array. The outer shell is written next, then either an inner shell with
 * an annular cap or a flat disc cap over the cut. Face mode splits shared vertices before the cap
 * is appended and lets Unity recompute normals, while smooth mode keeps the analytic normals.
 * Returns the build time in milliseconds.
 */
using UnityEngine;
using System;
using System.Diagnostics;
using Debug=UnityEngine.Debug;

namespace PrimitivesPro.Primitives
{
	/// <summary>
	/// Generates spheres with hemisphere, innerRadius and slice shaping options.
	/// </summary>
	public class SpherePrimitive : Primitive
	{
		/// <summary>
		/// Generate sphere geometry for target mesh with parameters specified.
		/// </summary>
		/// <param name="mesh">Target Mesh to be filled with geometry.</param>
		public static float GenerateGeometry(Mesh mesh, float radius, int segments,float hemisphere, float innerRadius, float slice,NormalsType normalsType,PivotPosition pivotPosition)
		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			
			radius = Mathf.Clamp(radius,0.0f,100.0f);
			segments = Mathf.Clamp(segments,4,100);
			hemisphere = Mathf.Clamp(hemisphere,0.0f,1.0f);
			innerRadius = Mathf.Clamp01(innerRadius) * radius;
			slice = Mathf.Clamp(slice,0.0f,360.0f);
			mesh.Clear();
			
			// Rings run along i from the bottom pole (i=0) upward. Each ring holds nbLats points,
			// and the last point repeats the first at angle 2π, so the u=0 and u=1 seam gets
			// separate vertices.
			int nbLongs = segments - 1;
			int nbLats = segments;
			
			float hemisphereRemap = -1f + (hemisphere * 2f);
			int effectiveNbLongs = nbLongs;
			float hemisphereOffset = -radius;
			float prevCos = 0f;
			float dCos = 1f/(nbLongs - 1);
			float dAngle = 1f/(nbLats - 1);
			
			// Getting the top of the hemisphere cap
			for (int i=0; i<nbLongs; ++i)
			{
				// cos(-2π + πi·dCos) equals cos(πi·dCos), falling from 1 to -1. The first ring
				// whose value drops below hemisphereRemap ends the kept rings, and
				// hemisphereOffset becomes minus the height of the last kept ring. Example:
				// segments=5 and hemisphere=0.5 give remap 0 and cosines 1, 0.5, -0.5, so
				// effectiveNbLongs=2 and hemisphereOffset=0.5·radius. If no ring qualifies, the
				// whole sphere is kept and hemisphereOffset stays -radius.
				float cCos = Mathf.Cos(-Mathf.PI*2 + Mathf.PI * i * dCos);
				if(cCos < hemisphereRemap)
				{
					effectiveNbLongs = i;
					hemisphereOffset = prevCos*radius;
					break;
				}
				prevCos = cCos;
			}
			int vertCountMain = 0;
			
			// These are index counts, six per grid cell. In face mode each index gets its own
			// vertex, so vertCountMain equals triCountMain there.
			int triCountMain = effectiveNbLongs * nbLats * 3 * 2;
			
			int vertCountSec = segments + 1;
			int triCountSec = segments * 3;
			if(effectiveNbLongs == nbLongs)
				triCountMain -= nbLats * 3;
			
			if(normalsType==NormalsType.Smooth)
				vertCountMain = (effectiveNbLongs+1)*(nbLats+1);
			else
				vertCountMain = triCountMain;
			
			if(effectiveNbLongs == nbLongs)
				vertCountMain -= nbLats + 1;
			
			if(innerRadius>0 && effectiveNbLongs<nbLongs)
			{
				vertCountMain*=2;
				triCountMain *=2;
				
				vertCountMain+=nbLats*2;
				triCountMain+=nbLats*3;
			}

			Vector3 hemisphereOff = Vector3.zero;
			float hemifactor = radius-hemisphereOffset;
			// Bottom lifts the lower pole (y=-radius) to the origin, and Top moves the highest
			// kept ring (y=-hemisphereOffset) to the origin. Center shifts up by
			// (radius+hemisphereOffset)/2, so the shape spans ±(radius-hemisphereOffset)/2.
			switch (pivotPosition) {
			case PivotPosition.Botttom:
				hemisphereOff = new Vector3(0f,radius,0f);  
				break;
			case PivotPosition.Top:
				hemisphereOff = new Vector3(0f,hemisphereOffset,0f);
				break;
			default:
				if(pivotPosition == PivotPosition.Center)
					hemisphereOff = new Vector3(0f,hemisphereOffset + hemifactor/2f,0f);
				break;
			}
			if(vertCountMain+vertCountSec > 60000)
			{
				Debug.LogError("Too much vertices!");
				return 0;
			}
			
			Vector3[] vertices = new Vector3[vertCountMain + vertCountSec];
			Vector3[] normals = new Vector3[vertCountMain + vertCountSec];
			Vector2[] uv = new Vector2[vertCountMain + vertCountSec];
			int[] tris = new int[triCountMain+triCountSec];
			
			// Building Vertices and UVs
			int index = 0;
			int index2 = 0;
			
			for (int i=0; i<effectiveNbLongs; ++i)
			{
				float cCos = -Mathf.Cos(-Mathf.PI*2 + Mathf.PI * i * dCos);
				float cSin = Mathf.Sin(Mathf.PI * i * dCos);
				for (int j=0; j<nbLats; ++j)
				{
					float lCos = Mathf.Sin(Mathf.PI*2 * j * dAngle) * cSin;
					float lSin = Mathf.Cos(Mathf.PI*2 * j * dAngle) * cSin;
					
					vertices[index] = new Vector3(lCos, cCos, lSin) * radius + hemisphereOff;
					normals[index] = new Vector3(lCos, cCos, lSin);
					
					uv[index] = new Vector2(1f-j*dAngle, i*dCos);
					
					// Quads join ring i to ring i+1 and point j to point j+1. The last ring and
					// the seam column start no quad, which is why the grid index i·nbLats+j needs
					// no wrap-around.
					if(i<effectiveNbLongs-1 && j<nbLats-1)
					{
						tris[index2+5] = (i+1) * nbLats + j;
						tris[index2+4] = i * nbLats + (j+1);
						tris[index2+3] = i * nbLats + j;
						
						tris[index2+2] = (i+1) * nbLats + (j+1);
						tris[index2+1] = i * nbLats + (j+1);
						tris[index2] = (i+1) * nbLats + j;
						
						index2+=6;
					}
					
					index ++;
				}
			}
			
			int addedV = index;
			
			if(effectiveNbLongs<nbLongs)
			{
				if(innerRadius>0f)
				{
					int addedInner = index;
					float innerCCos =-Mathf.Cos(-Mathf.PI*2 + Mathf.PI * (effectiveNbLongs-1) * dCos)*radius;
					float innerCCos2 =-Mathf.Cos(-Mathf.PI*2 + Mathf.PI * (effectiveNbLongs-1) * dCos)*innerRadius;
					// innerOff raises the inner shell by (radius-innerRadius) times the top ring's
					// unit height, so the inner top ring lies level with the outer one.
					Vector3 innerOff = new Vector3(0f,innerCCos-innerCCos2,0f);
					
					for (int i=0; i<effectiveNbLongs; ++i)
					{
						float cCos = -Mathf.Cos(-Mathf.PI*2 + Mathf.PI * i * dCos);
						float cSin = Mathf.Sin(Mathf.PI * i * dCos);
						
						for (int j=0; j<nbLats; ++j)
						{
							float lCos = Mathf.Sin(Mathf.PI*2 * j * dAngle)*cSin;
							float lSin = Mathf.Cos(Mathf.PI*2 * j * dAngle)*cSin;
							
							vertices[index] = new Vector3(lCos, cCos, lSin)*innerRadius + hemisphereOff +innerOff;
							// The normals are negated and the index order below is reversed
							// relative to the outer shell, so the inner shell faces into the
							// hollow.
							normals[index] = -new Vector3(lCos, cCos, lSin);
							
							uv[index] = new Vector2(1f-j*dAngle, i*dCos);
							
							if(i<effectiveNbLongs-1 && j<nbLats-1)
							{
								tris[index2] = addedInner + (i+1) * nbLats + j;
								tris[index2+1] = addedInner + i * nbLats + (j+1);
								tris[index2+2] = addedInner + i * nbLats + j;
								
								tris[index2+3] = addedInner + (i+1) * nbLats + (j+1);
								tris[index2+4] = addedInner + i * nbLats + (j+1);
								tris[index2+5] = addedInner + (i+1) * nbLats + j;
								
								index2+=6;
							}
							
							index ++;
						}
					}
					
					addedV = index;
					if(normalsType==NormalsType.Face)
					{
						// This is called with the count of indices written so far. Face mode sized
						// the main block as one vertex per index, so the cap starts at index2
						// afterwards.
						MeshUtils.DuplicateSharedVertices(ref vertices,ref uv,tris,index2);
						addedV = index2;
					}
					
					float cCos2 = -Mathf.Cos(-Mathf.PI*2 + Mathf.PI * (effectiveNbLongs-1) * dCos);
					float cSin2 = Mathf.Sin(Mathf.PI * (effectiveNbLongs-1) * dCos);
					
					int capBase = addedV;index = addedV;
					// Each step writes an outer and an inner vertex on the cut ring, both facing
					// +Y. Their planar UVs lie on a disc of radius 0.5 and on an inner disc scaled
					// by innerRadius/radius.
					for (int j=0; j<nbLats; ++j)
					{
						float lCos = Mathf.Sin(Mathf.PI*2 * j * dAngle)*cSin2;
						float lSin = Mathf.Cos(Mathf.PI*2 * j * dAngle)*cSin2;
						
						Vector3 outV = new Vector3(lCos, cCos2, lSin);
						outV.Normalize();
						
						vertices[index] = outV*radius+hemisphereOff;
						vertices[index+1] = outV*innerRadius+hemisphereOff+innerOff;
						
						
						normals[index] = new Vector3(0.0f,1.0f,0.0f);
						normals[index+1] = new Vector3(0.0f,1.0f,0.0f);
						
						Vector2 capUV = new Vector2(outV.x*0.5f,outV.z*0.5f);
						Vector2 capCenter = new Vector2(0.5f,0.5f);
						Vector2 capInner = new Vector2(outV.x*innerRadius/radius*0.5f,outV.z*innerRadius/radius*0.5f);
						
						uv[index] = capCenter+capUV;
						uv[index+1] = capCenter+capInner;
						index += 2;
					}
					
					// Each strip joins pair k (capBase, capBase+1) to pair k+1 with two triangles.
					// nbLongs equals nbLats-1, so the strips reach the repeated seam pair and
					// close the annulus.
					for (int j=0; j<nbLongs; ++j)
					{
						tris[index2+2] = capBase+1;
						tris[index2+1] = capBase+2;tris[index2] = capBase;
						
						tris[index2+4] = capBase+3;
						tris[index2+5] = capBase+1;tris[index2+3] = capBase+2;
						
						index2+=6;
						capBase+=2;
					}
					
				}
				else
				{
					if(normalsType==NormalsType.Face)
					{
						MeshUtils.DuplicateSharedVertices(ref vertices,ref uv,tris,index2);
						addedV = index2;
					}
					int capBase = addedV;
					index = addedV;
					float cCos = -Mathf.Cos(-Mathf.PI*2 + Mathf.PI * (effectiveNbLongs-1) * dCos);
					float cSin = Mathf.Sin(Mathf.PI * (effectiveNbLongs-1) * dCos);
					for (int j=0; j<nbLats; ++j)
					{
						float lCos = Mathf.Sin(Mathf.PI*2 * j * dAngle)*cSin;
						float lSin = Mathf.Cos(Mathf.PI*2 * j * dAngle)*cSin;
						
						Vector3 outV = new Vector3(lCos, cCos, lSin);
						vertices[index] = outV*radius+hemisphereOff;
						normals[index] = new Vector3(0.0f,1.0f,0.0f);
						
						Vector2 capUV = new Vector2(outV.x*0.5f,outV.z*0.5f);
						Vector2 capCenter = new Vector2(0.5f,0.5f);
						uv[index] = capCenter+capUV;
						
						
						index ++;
					}
					
					// The disc centre sits at the cut ring's height, -hemisphereOffset, plus the
					// pivot shift.
					vertices[index] = new Vector3(0f,0f-hemisphereOffset,0f)+hemisphereOff;
					normals[index] = new Vector3(0.0f,1.0f,0.0f);
					uv[index] = new Vector2(0.5f,0.5f);
					index ++;
					
					
					for (int j=0; j<nbLongs; ++j)
					{
						tris[index2+2] = capBase;
						tris[index2+1] = index - 1;
						
						// The last fan triangle closes onto the first ring vertex, addedV, instead
						// of onto the seam duplicate.
						if(j == nbLongs-1)
							tris[index2] = addedV;
						else
							tris[index2] = capBase+1;
						
						index2+=3;
						capBase++;
					}
					
				}
			}
			else
			{
				if(normalsType==NormalsType.Face)
				{
					MeshUtils.DuplicateSharedVertices(ref vertices,ref uv,tris,index2);
				}
			}
			
			mesh.vertices=vertices;
			mesh.uv=uv;
			mesh.triangles=tris;
			if(normalsType == NormalsType.Face)
				mesh.RecalculateNormals();
			else
				mesh.normals=normals;
			mesh.RecalculateBounds();
			MeshUtils.CalculateTangents(mesh);
			stopwatch.Stop();
			return stopwatch.ElapsedMilliseconds;
		}
	}
}
