namespace PrimitivesPro.Primitives
{
    /// <summary>
    /// Base class of the generators; each builds its mesh through a static GenerateGeometry.
    /// </summary>
    public class Primitive
    {
    }
}
