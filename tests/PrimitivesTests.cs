using System;
using System.Collections.Generic;
using System.Linq;
using PrimitivesPro;
using PrimitivesPro.Primitives;
using UnityEngine;
using Xunit;

public class PrimitivesTests
{
    /// <summary>
    /// Builds a mesh and checks it is valid: the counts given, every index inside the vertex array,
    /// unit normals on the vertices of every real (non-degenerate) triangle, no error logged, and the
    /// pivot where asked (null: not checked).
    /// </summary>
    static Mesh Build(Action<Mesh> generate, int vertices, int triangles, PivotPosition? pivot = null)
    {
        var errors = new List<string>();
        Application.logMessageReceived = (text, stack, type) => errors.Add(text);
        var mesh = new Mesh();
        generate(mesh);
        Application.logMessageReceived = null;

        Assert.Empty(errors);
        Vector3[] v = mesh.vertices, n = mesh.normals;
        int[] t = mesh.triangles;
        Assert.Equal(vertices, v.Length);
        Assert.Equal(triangles, t.Length / 3);
        Assert.Equal(v.Length, n.Length);
        Assert.All(t, i => Assert.InRange(i, 0, v.Length - 1));
        for (int i = 0; i < t.Length; i += 3)
        {
            if (Vector3.Cross(v[t[i + 1]] - v[t[i]], v[t[i + 2]] - v[t[i]]).magnitude < 1e-6f) continue;
            for (int k = 0; k < 3; k++) Assert.InRange(n[t[i + k]].magnitude, 0.999f, 1.001f);
        }
        float min = v.Min(p => p.y), max = v.Max(p => p.y);
        if (pivot == PivotPosition.Botttom) Assert.Equal(0f, min, 3);
        if (pivot == PivotPosition.Top) Assert.Equal(0f, max, 3);
        if (pivot == PivotPosition.Center) Assert.Equal(0f, (min + max) / 2, 3);
        return mesh;
    }

    [Fact]
    public void EllipseIsAFanOfOneTriangleASegmentWithTangentsAlongU()
    {
        // vc = 1 + segments, tc = segments
        var mesh = Build(m => EllipsePrimitive.GenerateGeometry(m, 1f, 0.5f, 16), 17, 16);
        Vector4[] tangents = mesh.tangents;
        Assert.Equal(17, tangents.Length);
        Assert.All(tangents, t =>
        {
            Assert.Equal(1f, t.x, 3);
            Assert.Equal(1f, Mathf.Abs(t.w));
        });
    }

    [Fact]
    public void RingHasTwoVerticesAndTwoTrianglesASegment()
    {
        Build(m => RingPrimitive.GenerateGeometry(m, 0.5f, 1f, 16), 32, 32);
    }

    [Fact]
    public void TriangleSplitsIntoFourPerLevelSharingMidpoints()
    {
        // 4^2 triangles, three vertex slots each; shared midpoints leave a grid of 15 points in use
        var mesh = Build(m => TrianglePrimitive.GenerateGeometry(m, 1f, 2), 48, 16);
        Assert.Equal(15, mesh.triangles.Distinct().Count());
    }

    [Fact]
    public void FacetedConeGivesEachSideItsOwnVertices()
    {
        // walls: sides * 2 * (heightSegments + 1); caps: 2 * (sides + 1); sides * 6 * heightSegments + 6 * sides indices
        Build(m => ConePrimitive.GenerateGeometry(m, 1f, 0.5f, 2f, 8, 2, NormalsType.Face, PivotPosition.Botttom), 66, 48, PivotPosition.Botttom);
    }

    [Fact]
    public void SmoothCapsuleWithSidesFourHasThirtySphereVerticesAndACylinder()
    {
        // sphere: 5 * 5 + 5 vertices, 96 indices; cylinder: (sides + 1) * (heightSegments + 1) vertices, sides * 6 * heightSegments indices
        Build(m => CapsulePrimitive.GenerateGeometry(m, 0.5f, 2f, 4, 2, false, NormalsType.Vertex, PivotPosition.Botttom), 30 + 15, 32 + 16, PivotPosition.Botttom);
    }

    [Fact]
    public void FacetedHemisphereSplitsItsShellAndAddsACap()
    {
        // one vertex a triangle index of the shell (4 rings of 8 quads), then segments + 1 for the cap
        Build(m => SpherePrimitive.GenerateGeometry(m, 1f, 8, 0.5f, 0f, 0f, NormalsType.Face, PivotPosition.Center), 4 * 8 * 6 + 9, (4 * 8 * 6 + 8 * 3) / 3, PivotPosition.Center);
    }

    [Fact]
    public void SphericalConeClosesItsCapWithAFanToTheApex()
    {
        // (effectiveNbLongs + 1) * (nbLats + 1) + segments + 1 vertices with 2 rings kept
        Build(m => SphericalConePrimitive.GenerateGeometry(m, 1f, 8, 90f, NormalsType.Smooth, PivotPosition.Botttom), 3 * 9 + 9, (2 * 8 * 6 + 8 * 3) / 3, PivotPosition.Botttom);
    }

    [Fact]
    public void SuperEllipsoidOfTwoSegmentsHasTwelveColumnsAndSixRows()
    {
        // segments 2 -> 12 columns: (12 + 1) * (6 + 1) vertices, 12 * 6 quads
        Build(m => SuperEllipsoidPrimitive.GenerateGeometry(m, 1f, 1f, 1f, 2, 0.5f, 0.5f, NormalsType.Smooth, PivotPosition.Top), 91, 144, PivotPosition.Top);
    }

    [Fact]
    public void SlicedTorusKeepsItsSegmentsAndCapsBothEnds()
    {
        // 90 degrees cut from 12 segments keeps 9: (9 + 1) * (6 + 1) vertices plus (6 + 2) * 2 for the caps
        Build(m => TorusPrimitive.GenerateGeometry(m, 1f, 0.3f, 12, 6, 90f, NormalsType.Smoothed, PivotPosition.Botttom), 86, 2 * 6 * 9 + 14, PivotPosition.Botttom);
    }

    [Fact]
    public void FacetedTorusKnotHasOneVertexATriangleCorner()
    {
        Build(m => TorusKnotPrimitive.GenerateGeometry(m, 1f, 0.2f, 24, 6, 2, 3, NormalsType.Face, PivotPosition.Botttom), 2 * 6 * 24 * 3, 2 * 6 * 24, PivotPosition.Botttom);
    }

    [Fact]
    public void SlicedTubeClosesItsCutWithUnitNormalWalls()
    {
        // 90 degrees cut from 8 sides keeps 6; walls 6 * (4 + 2) * 2, caps (6 + 1) * 4, closing walls 8
        Build(m => TubePrimitive.GenerateGeometry(m, 0.5f, 1f, 1f, 8, 2, 90f, false, NormalsType.Face, PivotPosition.Top), 72 + 28 + 8, (144 + 72 + 12) / 3, PivotPosition.Top);
    }

    [Fact]
    public void FacetedHelixEndCapStandsOnTheStartOfTheTube()
    {
        // walls 8 * (4 + 2) * 2, ring caps (8 + 1) * 4, end caps 8
        var mesh = Build(m => HelixPrimitive.GenerateGeometry(m, 0.5f, 1f, 0.5f, 8, 2, 720f, 10f, false, NormalsType.Face, PivotPosition.Botttom), 96 + 36 + 8, (192 + 96 + 12) / 3, PivotPosition.Botttom);
        Vector3[] v = mesh.vertices;
        var startCap = v.Skip(v.Length - 8).Take(4).ToArray();
        Assert.All(startCap, p => Assert.Equal(0f, p.z, 4));
        Assert.Equal(new[] { 0f, 0.5f }, startCap.Select(p => (float)Math.Round(p.y, 4)).Distinct().OrderBy(y => y));
    }
}
