namespace PrimitivesPro
{
    /// <summary>
    /// Where the mesh's origin sits: at its lowest point, its centre or its highest point.
    /// </summary>
    public enum PivotPosition
    {
        Botttom,
        Center,
        Top,
    }
}
