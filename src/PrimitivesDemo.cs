/*
 * Builds a row of text buttons at Start, one for each name in PrimitiveNames, each with a box
 * collider and a ButtonTrigger that carries its index. OnButtonHit fills the target mesh from the
 * generator that matches an index, using fixed parameters, and OnButtonHover recolours the label
 * at an index. The same index selects the name, the label slot and the switch case, so reordering
 * PrimitiveNames also means reordering the cases.
 */
using PrimitivesPro;
using PrimitivesPro.Primitives;
using TMPro;
using UnityEngine;

/// <summary>
/// The demo scene: a row of buttons, one a generator. Pressing a button builds that primitive into
/// the shown mesh; hovering a button marks its label.
/// </summary>
public class PrimitivesDemo : MonoBehaviour
{
    public static PrimitivesDemo Instance;

    public static readonly string[] PrimitiveNames =
    {
        "Triangle", "Ellipse", "Ring", "Cone", "Capsule", "Sphere",
        "SphericalCone", "SuperEllipsoid", "Torus", "TorusKnot", "Tube", "Helix",
    };

    public MeshFilter target;
    public float buttonSpacing = 2f;
    public Color labelColor = Color.white;
    public Color hoverColor = Color.yellow;

    /// <summary>
    /// This array is filled in Start and indexed by button id, so it stays null until Start has
    /// run.
    /// </summary>
    TextMeshProUGUI[] labels;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        labels = new TextMeshProUGUI[PrimitiveNames.Length];
        for (int i = 0; i < PrimitiveNames.Length; i++)
        {
            var button = new GameObject(PrimitiveNames[i] + "Button");
            button.transform.SetParent(transform);
            // With a spacing of 2, button 3 sits at x = 6, and its collider is 1.8 wide, which
            // leaves a 0.2 gap between neighbouring buttons.
            button.transform.localPosition = new Vector3(i * buttonSpacing, 0, 0);
            button.AddComponent<BoxCollider>().size = new Vector3(buttonSpacing * 0.9f, 1, 1);
            labels[i] = button.AddComponent<TextMeshProUGUI>();
            labels[i].text = PrimitiveNames[i];
            labels[i].color = labelColor;
            // The ID given here is the index that comes back as id in OnButtonHit and
            // OnButtonHover.
            button.AddComponent<ButtonTrigger>().ID = i;
        }
    }

    public void OnButtonHit(int id)
    {
        // Reading MeshFilter.mesh gives this filter its own mesh instance, so each press
        // overwrites that instance rather than a shared mesh asset.
        Mesh mesh = target.mesh;
        // An id outside 0 to 11 matches no case and leaves the mesh as it was.
        switch (id)
        {
            case 0: TrianglePrimitive.GenerateGeometry(mesh, 1f, 2); break;
            case 1: EllipsePrimitive.GenerateGeometry(mesh, 1f, 0.5f, 32); break;
            case 2: RingPrimitive.GenerateGeometry(mesh, 0.5f, 1f, 32); break;
            case 3: ConePrimitive.GenerateGeometry(mesh, 1f, 0.5f, 2f, 20, 2, NormalsType.Smooth, PivotPosition.Botttom); break;
            case 4: CapsulePrimitive.GenerateGeometry(mesh, 0.5f, 2f, 16, 2, true, NormalsType.Vertex, PivotPosition.Center); break;
            case 5: SpherePrimitive.GenerateGeometry(mesh, 1f, 16, 0f, 0f, 0f, NormalsType.Smooth, PivotPosition.Center); break;
            case 6: SphericalConePrimitive.GenerateGeometry(mesh, 1f, 16, 270f, NormalsType.Smooth, PivotPosition.Center); break;
            case 7: SuperEllipsoidPrimitive.GenerateGeometry(mesh, 1f, 1f, 1f, 4, 0.5f, 0.5f, NormalsType.Smooth, PivotPosition.Center); break;
            case 8: TorusPrimitive.GenerateGeometry(mesh, 1f, 0.3f, 24, 12, 0f, NormalsType.Smoothed, PivotPosition.Center); break;
            case 9: TorusKnotPrimitive.GenerateGeometry(mesh, 1f, 0.2f, 64, 8, 2, 3, NormalsType.Smooth, PivotPosition.Center); break;
            case 10: TubePrimitive.GenerateGeometry(mesh, 0.5f, 1f, 1f, 20, 1, 0f, false, NormalsType.Smoothed, PivotPosition.Botttom); break;
            case 11: HelixPrimitive.GenerateGeometry(mesh, 0.5f, 1f, 0.5f, 20, 1, 720f, 10f, false, NormalsType.Smooth, PivotPosition.Botttom); break;
        }
    }

    public void OnButtonHover(int id, bool hover)
    {
        // Unlike OnButtonHit, an id outside the labels array throws here.
        labels[id].color = hover ? hoverColor : labelColor;
    }
}
