namespace PrimitivesPro
{
    /// <summary>
    /// Face gives each triangle its own vertices and flat normals; the other three names all mean
    /// vertices shared between neighbouring triangles, with smooth normals.
    /// </summary>
    public enum NormalsType
    {
        Face,
        Smooth,
        Smoothed = Smooth,
        Vertex = Smooth,
    }
}
