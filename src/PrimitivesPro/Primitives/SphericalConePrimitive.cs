/*
 * Builds a sphere with a wedge removed around its top and closes the opening with a cone whose
 * apex is the sphere centre. It uses the same ring search, counting and grid as the sphere
 * generator, and turns coneAngle into the share of rings to drop. The cone is a triangle fan from
 * the cut ring to the centre. Returns the build time in milliseconds.
 */
using UnityEngine;
using System.Diagnostics;
using Debug=UnityEngine.Debug;

namespace PrimitivesPro.Primitives
{
	/// <summary>
	/// Generates spherical cone.
	/// </summary>
	public class SphericalConePrimitive: Primitive
	{
		/// <summary>
		/// Generate spherical cone geometry for target mesh with parameters specified.
		/// </summary>
		/// <param name="mesh">Target Mesh to be filled with geometry.</param>
		public static float GenerateGeometry(Mesh mesh, float radius, int segments,float coneAngle,NormalsType normalsType,PivotPosition pivotPosition)
		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			
			radius = Mathf.Clamp(radius,0.0f,100.0f);
			segments = Mathf.Clamp(segments,4,100);
			coneAngle = Mathf.Clamp(coneAngle,0.0f,360.0f);
			// A coneAngle of 360 gives hemisphere 0 and keeps the whole sphere, and 180 gives 0.5,
			// which keeps the lower half. A value of 90 gives 0.75 and cuts where the surface
			// height reaches -0.5·radius.
			float hemisphere = 1f-coneAngle/360f;
			
			mesh.Clear();
			
			int nbLongs = segments - 1;
			int nbLats = segments;
			
			float hemisphereRemap = -1f + (hemisphere * 2f);
			int effectiveNbLongs = nbLongs;
			float dCos = 1f/(nbLongs - 1);
			float dAngle = 1f/(nbLats - 1);
			
			// Getting the top of the hemisphere cap
			for (int i=0; i<nbLongs; ++i)
			{
				float cCos = Mathf.Cos(-Mathf.PI*2 + Mathf.PI * i * dCos);
				if(cCos < hemisphereRemap)
				{
					effectiveNbLongs = i;
					break;
				}
			}
			int vertCountMain = 0;
			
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

			Vector3 off = Vector3.zero;
			// Unlike the sphere, the pivot ignores the cut. Bottom and Top shift by the full
			// radius, and Center leaves the sphere centre, which is also the cone apex, at the
			// origin.
			switch (pivotPosition) {
			case PivotPosition.Botttom:
				off = new Vector3(0f,radius,0f);  
				break;
			case PivotPosition.Top:
				off = new Vector3(0f,-radius,0f);
				break;
			default:
				if(pivotPosition == PivotPosition.Center)
					off = Vector3.zero;
				break;
			}
			if(vertCountMain+vertCountSec>60000)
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
					
					vertices[index] = new Vector3(lCos, cCos, lSin) * radius + off;
					normals[index] = new Vector3(lCos, cCos, lSin);
					
					uv[index] = new Vector2(1-j*dAngle, i*dCos);
					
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
				if(normalsType==NormalsType.Face)
				{
					MeshUtils.DuplicateSharedVertices(ref vertices,ref uv,tris,index2);
					addedV = index2;
				}
				
				int capBase = addedV;
				index = addedV;
				float cCos = -Mathf.Cos(-Mathf.PI*2 + Mathf.PI * (effectiveNbLongs-1) * dCos);
				float cSin = Mathf.Sin(Mathf.PI * (effectiveNbLongs-1) * dCos);
				// bcap records the first cut-ring vertex. Its normal needs the neighbour at
				// bcap+1, which exists only after a later iteration, so that normal is filled in
				// on the last one.
				int bcap=0;
				for (int j=0; j<nbLats; ++j)
				{
					float lCos = Mathf.Sin(Mathf.PI*2 * j * dAngle)*cSin;
					float lSin = Mathf.Cos(Mathf.PI*2 * j * dAngle)*cSin;
					
					Vector3 outV = new Vector3(lCos, cCos, lSin);
					vertices[index] = outV*radius+off;
					if(j>0)
					{
						// Each ring vertex takes the normal of the triangle made by the apex,
						// itself and its previous neighbour, negated. The first vertex instead
						// uses its next neighbour without negation, which reverses the order to
						// the same effect.
						normals[index] = -MeshUtils.ComputePolygonNormal(off,vertices[index],vertices[index-1]);
						if(j==nbLats-1)	
						{
							normals[bcap] = MeshUtils.ComputePolygonNormal(off,vertices[bcap],vertices[bcap+1]);
						}
					}
					else
						bcap = index;

					Vector2 capUV = new Vector2(outV.x*0.5f,outV.z*0.5f);
					Vector2 capCenter = new Vector2(0.5f,0.5f);
					uv[index] = capCenter+capUV;
					
					index ++;
				}
				
				// The apex vertex at off is the fan centre, and its normal is set to +Y.
				vertices[index] = off;
				normals[index] = new Vector3(0.0f,1.0f,0.0f);
				uv[index] = new Vector2(0.5f,0.5f);
				index ++;
				
				// Fans run from each cut-ring vertex to the apex (index-1), and the last fan
				// closes onto the first ring vertex, addedV.
				for (int j=0; j<nbLongs; ++j)
				{
					tris[index2+2] = capBase;
					tris[index2+1] = index - 1;
					if(j == nbLongs-1)
						tris[index2] = addedV;
					else
						tris[index2] = capBase+1;
					
					index2+=3;
					capBase++;
				}
				
			}
			
			mesh.vertices=vertices;
			mesh.uv=uv;
			mesh.triangles=tris;
			// In face mode the normals computed above are replaced by ones recalculated from the
			// split triangles.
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
