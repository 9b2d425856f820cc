using TMPro;
using UnityEngine;

/// <summary>The scenes of the example, built in code as a scene file would hold them.</summary>
public static partial class Scenes
{
    /// <summary>The PrimitivesPro demo: its row of buttons, the shape they build, and a blinking text.</summary>
    public static void Demo()
    {
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

        var shape = new GameObject("Shape");
        shape.transform.position = new Vector3(0, 5, 0);
        var demo = new GameObject("Demo").AddComponent<PrimitivesDemo>();
        demo.target = shape.AddComponent<MeshFilter>();

        var hint = new GameObject("Hint");
        hint.transform.position = new Vector3(0, -3, 0);
        hint.AddComponent<TextMeshProUGUI>().text = "Tap a button to build its shape";
        hint.AddComponent<FadeTextInOut>();
    }
}
