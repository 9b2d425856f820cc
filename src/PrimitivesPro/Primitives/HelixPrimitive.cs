/*
 * Builds an annular sweep mesh around the Y axis on the given Unity Mesh, with the sweep climbing
 * a fixed height step per side. GenerateGeometry fills one set of arrays in regions laid out in
 * order: the radius1 wall with outward normals, the radius0 wall with inward normals, the top and
 * bottom ring caps, and, when the sweep is open or climbs, two flat end caps. Face normals give
 * every side its own duplicated vertex columns for flat shading; other normal types share one
 * column per side boundary. Triangle winding reverses when slice is not positive. The mesh is then
 * filled, tangents are computed, and the elapsed build time in milliseconds is returned, or 0 when
 * the vertex limit is exceeded.
 */
using UnityEngine;
using System.Diagnostics;


namespace PrimitivesPro.Primitives
{
	public class HelixPrimitive : Primitive
	{

		public static float GenerateGeometry (Mesh mesh, float radius0, float radius1, float height, int sides, int heightSegments, float slice, float angleratio, bool radialMapping, NormalsType normalsType, PivotPosition pivotPosition)
		{
			Stopwatch watch = new Stopwatch ();
			watch.Start ();

			// Together with the second clamps below, sides ends in 3..250 and heightSegments in
			// 1..100.
			radius0 = Mathf.Clamp (radius0, 0f, 100f);
			radius1 = Mathf.Clamp (radius1, 0f, 100f);
			height = Mathf.Clamp (height, 0f, 1000f);
			sides = Mathf.Clamp (sides, 3, 1000);
			heightSegments = Mathf.Clamp (heightSegments, 1, 100);

			// angleratio arrives as a percentage, so 50 becomes 0.5.
			angleratio /= 100f;

			// The mesh is cleared before the vertex-limit check, so a rejected call leaves it
			// empty.
			mesh.Clear ();
			heightSegments = Mathf.Clamp (heightSegments, 1, 250);
			sides = Mathf.Clamp (sides, 3, 250);

			int numSides = sides;
			if (numSides == 0) {
				numSides = 1;
			}

			int numVertices = 0;
			// Counts indices: 6 per quad, one quad per side and height segment, on both walls;
			// e.g. 20 sides and 4 segments give 960.
			int numTriangles = numSides * 6 * heightSegments * 2;
			// Top and bottom caps each hold numSides+1 columns with an inner and an outer vertex.
			int numVertsPlus = (numSides + 1) * 2 * 2;
			int numTrisPlus = numSides * 6 * 2;
			int numTriPlusEx = 0;
			int numVertsPlusEx = 0;

			// End caps are needed when the sweep is less than a full turn or when it climbs, since
			// then its two ends do not meet.
			bool isSlice = angleratio > 0f || !(Mathf.Abs(slice) == 360f);
			if (isSlice) {
				// Two end quads of 4 vertices and 6 indices each.
				numTriPlusEx = 12 * 1;
				numVertsPlusEx = 8 * 1;
			}

			if (normalsType == NormalsType.Face) {
				// Each side keeps its own heightSegments+1 vertex pairs (left and right edge) per
				// wall, so no vertex is shared between sides.
				numVertices = numSides * (4 + (heightSegments - 1) * 2) * 2;
			} else {
				// Adjacent sides share a column, so numSides+1 columns of heightSegments+1
				// vertices per wall.
				numVertices = (numSides + 1) * (heightSegments + 1) * 2;
			}

			// Only walls and ring caps are counted here, not the 8 end-cap vertices.
			if (numVertices + numVertsPlus > 60000) {
				UnityEngine.Debug.LogError ("Too much vertices!");
				return 0;
			}
			
			Vector3[] newVertices = new Vector3[numVertices + numVertsPlus + numVertsPlusEx];
			Vector3[] newNormals = new Vector3[numVertices + numVertsPlus + numVertsPlusEx];
			Vector2[] newUV = new Vector2[numVertices + numVertsPlus + numVertsPlusEx];
			int[] newTriangles = new int[numTriangles + numTrisPlus + numTriPlusEx];


			Vector3 offset = Vector3.zero;
			// k is the start of the radius0 wall vertices and j the start of its indices; each
			// wall fills exactly one half.
			int k = numVertices / 2;
			int j = numTriangles / 2;

			float sliceratio = slice * Mathf.Deg2Rad / (Mathf.PI*2);
	
			// Worked example: slice 360, sides 20 and angleratio 0.5 give sliceratio 1,
			// oneradianslice 0.5 and heightoffset 0.25, so each side climbs 0.25 and the whole
			// sweep climbs 5.
			float oneradianslice = sliceratio / sides * 10f;
			float normalslength = 1f;

			float heightoffset = angleratio * oneradianslice;

			// For slice <= 0 the offsets {2,0,-2} swap the first and third index of every
			// triangle, reversing its winding so faces stay outward when the sweep runs the other
			// way.
			int[] forward = new int[] {
			slice>0f? 0:2,0,
			slice>0f? 0:-2
			};

			Vector3 pivotOffset = Vector3.zero;

			// Center and Top lower the whole mesh by half or all of height; any other value keeps
			// the base at y = 0.
			switch (pivotPosition) {
			case(PivotPosition.Center):
					pivotOffset = new Vector3 (0, -height / 2, 0);
					break;
			case(PivotPosition.Top):
					pivotOffset = new Vector3 (0, -height, 0);
					break;
			
			}
			if (normalsType == NormalsType.Face) {
				int l = 0;
				int n = 0;

				float y = height / heightSegments;
				Vector3 secondOffset = offset;
				// The right edge of each side sits one step higher than its left edge, so the quad
				// spans the climb.
				secondOffset.y += heightoffset;
				for (int i = 0; i < numSides; i++) {
					
					float currRad = (float)i / (float)sides * slice * Mathf.Deg2Rad;
					Vector3 currNormal = new Vector3 (Mathf.Cos (currRad), 0, Mathf.Sin (currRad));
					Vector3 nNormal = currNormal.normalized;

					float nextRad = (float)(i + 1) / (float)sides * slice * Mathf.Deg2Rad;
					Vector3 nextNormal = new Vector3 (Mathf.Cos (nextRad), 0, Mathf.Sin (nextRad));
					Vector3 nNextNormal = nextNormal.normalized;

					float h = 0;
					int temp = l;
					// Both edges use the average of the two radial directions, giving the side one
					// flat normal.
					Vector3 normal = (nNormal + nNextNormal).normalized * normalslength;
	
					for (int m = 0; m <= heightSegments; m++) {

						// Vertices are stored as interleaved pairs per height row: l is the left
						// edge, l+1 the right edge.
						newVertices [l] = offset + nNormal * radius1 + new Vector3 (0, h, 0) + pivotOffset;
						newVertices [l + 1] = secondOffset + nNextNormal * radius1 + new Vector3 (0, h, 0) + pivotOffset;
						
						newNormals [l] = normal;
						newNormals [l + 1] = normal;

						newUV [l] = new Vector2 ((float)i / (float)sides, (float)m / (float)heightSegments);
						newUV [l + 1] = new Vector2 ((float)(i + 1) / (float)sides, (float)m / (float)heightSegments);

						newVertices [l + k] = offset + nNormal * radius0 + new Vector3 (0, h, 0) + pivotOffset;
						newVertices [l + k + 1] = secondOffset + nNextNormal * radius0 + new Vector3 (0, h, 0) + pivotOffset;
						
						newNormals [l + k] = -normal;
						newNormals [l + k + 1] = -normal;

						newUV [l + k] = new Vector2 ((float)i / (float)sides, (float)m / (float)heightSegments);
						newUV [l + k + 1] = new Vector2 ((float)(i + 1) / (float)sides, (float)m / (float)heightSegments);
					
						l += 2;
						h += y;
					}

					for (int m = 0; m < heightSegments; m++) {

						// Quads use rows temp and temp+2; the radius0 wall below lists its indices
						// in the opposite order so it faces inward.
						newTriangles [n + forward[0]] = temp + 0;
						newTriangles [n + 1 + forward[1]] = temp + 2;
						newTriangles [n + 2 + forward[2]] = temp + 1;
						newTriangles [n + 3 + forward[0]] = temp + 2;
						newTriangles [n + 4 + forward[1]] = temp + 3;
						newTriangles [n + 5 + forward[2]] = temp + 1;

						newTriangles [n + j + forward[0]] = temp + k + 1;
						newTriangles [n + j + 1 + forward[1]] = temp + k + 2;
						newTriangles [n + j + 2 + forward[2]] = temp + k;
						newTriangles [n + j + 3 + forward[0]] = temp + k + 1;
						newTriangles [n + j + 4 + forward[1]] = temp + k + 3;
						newTriangles [n + j + 5 + forward[2]] = temp + k + 2;

						n += 6;

						temp += 2;
					}

					offset.y += heightoffset;
					secondOffset.y += heightoffset;

				}
			} else {
				int l = 0;
				int n = 0;
				int m = 0;

				float y = height / heightSegments;
				// Smooth layout is column-major: column i, row j1 sits at i*(heightSegments+1)+j1.
				for (int i = 0; i <= numSides; i++) {

					float currRad = (float)i / (float)sides * slice * Mathf.Deg2Rad;
					Vector3 currNormal = new Vector3 (Mathf.Cos (currRad), 0, Mathf.Sin (currRad));
					Vector3 nNormal = currNormal.normalized;

					float h = 0;
					for (int j1 = 0; j1 <= heightSegments; j1++) {

						newVertices [l] = offset + nNormal * radius1 + new Vector3 (0, h, 0) + pivotOffset;
						
						// Each column's normal is its own radial direction, shared by both
						// adjacent sides for smooth shading.
						newNormals [l] = nNormal * normalslength;

						newUV [l] = new Vector2 ((float)i / (float)sides, (float)j1 / (float)heightSegments);

						newVertices [l + k] = offset + nNormal * radius0 + new Vector3 (0, h, 0) + pivotOffset;
						
						newNormals [l + k] = -nNormal * normalslength;

						newUV [l + k] = new Vector2 ((float)i / (float)sides, (float)j1 / (float)heightSegments);
					
						l += 1;
						h += y;

					}
					
					offset.y += heightoffset;
				}

				for (int i = 0; i < numSides; i++) {
					// m walks column i while temp walks column i+1 in step.
					int temp = (i + 1) * (heightSegments + 1);
					for (int j1 = 0; j1 < heightSegments; j1++) {

						newTriangles [n + forward[0]] = m;
						newTriangles [n + 1 + forward[1]] = m + 1;
						newTriangles [n + 2 + forward[2]] = temp;
						newTriangles [n + 3 + forward[0]] = temp;
						newTriangles [n + 4 + forward[1]] = m + 1;
						newTriangles [n + 5 + forward[2]] = temp + 1;

						newTriangles [n + j + forward[0]] = temp + k;
						newTriangles [n + j + 1 + forward[1]] = m + k + 1;
						newTriangles [n + j + 2 + forward[2]] = m + k;
						newTriangles [n + j + 3 + forward[0]] = temp + k + 1;
						newTriangles [n + j + 4 + forward[1]] = m + k + 1;
						newTriangles [n + j + 5 + forward[2]] = temp + k;
	
						n += 6;

						m++;
						temp++;	
					}
					
					// Skips the top vertex of column i; e.g. with 4 segments m goes from 4 to 5,
					// the first vertex of column i+1.
					m++;
				}
				
			}
			
			int startVerticesCap = numVertices; 
			int startTrianglesCap = numTriangles; 


			int vertices1 = startVerticesCap;

			int j2 = startTrianglesCap;
			int vertices = vertices1;
			int halfNumVerts = numVertsPlus / 2;
			int halfNumTris = numTrisPlus / 2;

			// Places the inner ring inside the planar cap mapping in proportion to the radii;
			// radius0 1 and radius1 2 give 0.25 against the outer ring's 0.5.
			float breakratio = 0.5f * (radius0 / radius1);

			offset = Vector3.zero;
			// Each cap column stores an inner then an outer vertex; top caps fill the first half,
			// bottom caps start halfNumVerts later.
			for (int i = 0; i <= numSides; i++) {
				float currRad = (float)i / (float)sides * slice * Mathf.Deg2Rad;
				Vector3 currNormal = new Vector3 (Mathf.Cos (currRad), 0, Mathf.Sin (currRad));
				Vector3 nNormal = currNormal.normalized;

				//top

				newVertices [vertices1] = offset + nNormal * radius0 + new Vector3 (0, 0 + height, 0) + pivotOffset;
				newNormals [vertices1] = new Vector3 (0, 1, 0) * normalslength;

				newVertices [vertices1 + 1] = offset + nNormal * radius1 + new Vector3 (0, 0 + height, 0) + pivotOffset;
				newNormals [vertices1 + 1] = new Vector3 (0, 1, 0) * normalslength;

				Vector2 uvnormal = new Vector2 (nNormal.x * 0.5f, nNormal.z * 0.5f);
				Vector2 uvbreaknormal = new Vector2 (nNormal.x * breakratio, nNormal.z * breakratio);
				Vector2 center = new Vector2 (0.5f, 0.5f);

				// Uses sides rather than numSides so the last column reaches exactly 1 in radial
				// mapping.
				float sweepRatio = ((float)i / (float)sides);

				if (radialMapping) {
					newUV [vertices1] = new Vector2 (sweepRatio, 1);
					newUV [vertices1 + 1] = new Vector2 (sweepRatio, 0);
				} else {
					newUV [vertices1] = center + uvbreaknormal;
					newUV [vertices1 + 1] = center + uvnormal;
				}



				//bottom

				newVertices [vertices1 + halfNumVerts] = offset + nNormal * radius0 + pivotOffset;
				newNormals [vertices1 + halfNumVerts] = new Vector3 (0, -1, 0) * normalslength;

				newVertices [vertices1 + halfNumVerts + 1] = offset + nNormal * radius1 + pivotOffset;
				newNormals [vertices1 + halfNumVerts + 1] = new Vector3 (0, -1, 0) * normalslength;


				if (radialMapping) {
					newUV [vertices1 + halfNumVerts] = new Vector2 (sweepRatio, 1);
					newUV [vertices1 + halfNumVerts + 1] = new Vector2 (sweepRatio, 0);
				} else {
					newUV [vertices1 + halfNumVerts] = center + uvbreaknormal;
					newUV [vertices1 + halfNumVerts + 1] = center + uvnormal;
				}

				vertices1 += 2;

				// The same per-column climb as the walls keeps caps flush with the wall edges.
				offset.y += heightoffset;
			}
			for (int i = 0; i < numSides; i++) {

				// vertscup and vertscdo are the next column's pair in the top and bottom halves,
				// while vertices tracks the current pair.
				int vertscup = startVerticesCap + (i + 1) * 2;
				int vertscdo = startVerticesCap + halfNumVerts + (i + 1) * 2;
				newTriangles [j2 + forward[0]] = vertscup;
				newTriangles [j2 + 1 + forward[1]] = vertices + 1;
				newTriangles [j2 + 2 + forward[2]] = vertices;
				newTriangles [j2 + 3 + forward[0]] = vertscup + 1;
				newTriangles [j2 + 4 + forward[1]] = vertices + 1;
				newTriangles [j2 + 5 + forward[2]] = vertscup;

				// Bottom triangles repeat the top pattern in mirrored order so they face down.
				newTriangles [j2 + halfNumTris + forward[0]] = vertices + halfNumVerts;
				newTriangles [j2 + halfNumTris + 1 + forward[1]] = vertices + halfNumVerts + 1;
				newTriangles [j2 + halfNumTris + 2 + forward[2]] = vertscdo;
				newTriangles [j2 + halfNumTris + 3 + forward[0]] = vertscdo;
				newTriangles [j2 + halfNumTris + 4 + forward[1]] = vertices + halfNumVerts + 1;
				newTriangles [j2 + halfNumTris + 5 + forward[2]] = vertscdo + 1;

				j2 += 6;
				vertices += 2;						
			}
			
			if (isSlice) {
				int cap = numTriangles + numTrisPlus;
				int vcap = numVertices + numVertsPlus;

				

				// The end caps copy the four corners of the first and last wall edges into their
				// own vertices so they can take a flat normal and UVs of their own.
				if (normalsType != NormalsType.Face) {
					newVertices [vcap + 0] = newVertices [0];
					newVertices [vcap + 1] = newVertices[k];
					newVertices [vcap + 2] = newVertices[heightSegments];
					newVertices [vcap + 3] = newVertices[k + heightSegments];

					newVertices [vcap + 4] = newVertices[numSides * (heightSegments + 1) + heightSegments];
					newVertices [vcap + 5] = newVertices[numSides * (heightSegments + 1) + k];
					newVertices [vcap + 6] = newVertices[numSides * (heightSegments + 1)];
					newVertices [vcap + 7] = newVertices[numSides * (heightSegments + 1) + k + heightSegments];
				} else {
					newVertices [vcap + 0] = newVertices [0];
					newVertices [vcap + 1] = newVertices[k];
					// In face layout rows come in pairs, so the first edge's top is at
					// heightSegments*2 and the last edge is the +1 element of the last side's
					// pairs.
					newVertices [vcap + 2] = newVertices[heightSegments*2];
					newVertices [vcap + 3] = newVertices[k + heightSegments*2];

					newVertices [vcap + 4] = newVertices[(numSides-1) * ((heightSegments + 1)*2) + heightSegments * 2 + 1];
					newVertices [vcap + 5] = newVertices[(numSides - 1) * ((heightSegments + 1) * 2) + k + 1];
					newVertices [vcap + 6] = newVertices[(numSides - 1) * ((heightSegments + 1) * 2) + 1];
					newVertices [vcap + 7] = newVertices[(numSides - 1) * ((heightSegments + 1) * 2) + k + heightSegments*2 + 1];
				}

				if (slice > 0f) {
					newTriangles [cap + 0] = vcap + 0;
					newTriangles [cap + 1] = vcap + 1;
					newTriangles [cap + 2] = vcap + 2;
					newTriangles [cap + 3] = vcap + 3;
					newTriangles [cap + 4] = vcap + 2;
					newTriangles [cap + 5] = vcap + 1;

					newTriangles [cap + 6] = vcap + 4;
					newTriangles [cap + 7] = vcap + 5;
					newTriangles [cap + 8] = vcap + 6;
					newTriangles [cap + 9] = vcap + 7;
					newTriangles [cap + 10] = vcap + 5;
					newTriangles [cap + 11] = vcap + 4;
				} else {
					// The same triangles as above, written with each triple in reverse order to
					// flip winding.
					newTriangles [cap + 5] = vcap + 0;
					newTriangles [cap + 4] = vcap + 1;
					newTriangles [cap + 3] = vcap + 2;
					newTriangles [cap + 2] = vcap + 3;
					newTriangles [cap + 1] = vcap + 2;
					newTriangles [cap + 0] = vcap + 1;

					newTriangles [cap + 11] = vcap + 4;
					newTriangles [cap + 10] = vcap + 5;
					newTriangles [cap + 9] = vcap + 6;
					newTriangles [cap + 8] = vcap + 7;
					newTriangles [cap + 7] = vcap + 5;
					newTriangles [cap + 6] = vcap + 4;
				}
				// The cap normal is the unit cross product of two cap edges.
				Vector3 tempnormal = Vector3.Cross (newVertices [vcap + 1] - newVertices [vcap + 0], newVertices [vcap + 2] - newVertices [vcap + 0]).normalized;
				// All four corners of a cap share one normal, so each cap is lit flat.
				newNormals [vcap + 0] = tempnormal; 
				newNormals [vcap + 1] = tempnormal; 
				newNormals [vcap + 2] = tempnormal; 
				newNormals [vcap + 3] = tempnormal;

				tempnormal = Vector3.Cross (newVertices [vcap + 5] - newVertices [vcap + 4], newVertices [vcap + 6] - newVertices [vcap + 4]).normalized;
				newNormals [vcap + 4] = tempnormal; 
				newNormals [vcap + 5] = tempnormal; 
				newNormals [vcap + 6] = tempnormal; 
				newNormals [vcap + 7] = tempnormal;


				// Each end cap maps its four corners onto the full 0..1 texture square.
				newUV [vcap + 0] = new Vector2 (1, 1);
				newUV [vcap + 1] = new Vector2 (0, 1);
				newUV [vcap + 2] = new Vector2 (1, 0);
				newUV [vcap + 3] = new Vector2 (0, 0);

				newUV [vcap + 4] = new Vector2 (1, 1);
				newUV [vcap + 5] = new Vector2 (0, 0);
				newUV [vcap + 6] = new Vector2 (1, 0);
				newUV [vcap + 7] = new Vector2 (0, 1);

			}

			// Vertices are assigned before triangles so the indices refer to existing vertices
			// when Unity checks them.
			mesh.vertices = newVertices;
			mesh.normals = newNormals;
			mesh.uv = newUV;
			mesh.triangles = newTriangles;
			mesh.RecalculateBounds ();

			// Runs after vertices, normals and UVs are final, since tangents are computed from
			// them.
			MeshUtils.CalculateTangents (mesh);

			watch.Stop ();
			return watch.ElapsedMilliseconds;
			
		}
	}
}
