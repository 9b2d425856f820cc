using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

public class DemoTests
{
    static void LoadDemo()
    {
        // The engine is one static world shared by all tests, so it is cleared before each scene
        // load.
        Engine.Reset();
        Engine.Load(Scenes.Demo);
        Engine.Frame(0.1f);
    }

    [Fact]
    public void PressingAButtonBuildsItsPrimitiveAndHoverMarksIt()
    {
        LoadDemo();
        var cone = GameObject.Find("ConeButton");
        var sphere = GameObject.Find("SphereButton");
        var mesh = GameObject.Find("Shape").GetComponent<MeshFilter>().mesh;

        // With false the pointer only hovers: the cone label should turn yellow without a press.
        Engine.Pointer(cone.transform.position, false);
        Assert.Equal(Color.yellow, cone.GetComponent<TextMeshProUGUI>().color);

        Engine.Pointer(cone.transform.position, true);
        // The press rebuilds the shared Shape mesh: 21 * 3 + 2 * 21 = 63 + 42 = 105 vertices.
        Assert.Equal(21 * 3 + 2 * 21, mesh.vertexCount);
        // triangles holds three indices per triangle, hence the division: 20 * 2 * 2 + 2 * 20 = 80
        // + 40 = 120 triangles.
        Assert.Equal(20 * 2 * 2 + 2 * 20, mesh.triangles.Length / 3);

        Engine.Pointer(sphere.transform.position, true);
        // The same mesh object is rebuilt in place for the sphere: 15 * 17 + 17 = 255 + 17 = 272
        // vertices.
        Assert.Equal(15 * 17 + 17, mesh.vertexCount);
        // Moving 5 units above the sphere button, where the test expects no button, ends the
        // hover, so both labels go back to white.
        Engine.Pointer(sphere.transform.position + new Vector3(0, 5, 0), false);
        Assert.Equal(Color.white, cone.GetComponent<TextMeshProUGUI>().color);
        Assert.Equal(Color.white, sphere.GetComponent<TextMeshProUGUI>().color);
    }

    [Fact]
    public void BlinkingTextFadesOutAndInOverAndOverAndStaysVisibleOnceItStops()
    {
        LoadDemo();
        var text = GameObject.Find("Hint").GetComponent<TextMeshProUGUI>();
        var alphas = new List<float>();
        for (int i = 0; i < 100; i++)
        {
            Engine.Frame(0.1f);
            alphas.Add(text.color.a);
        }
        // fades take 3 s each: down to 0 by 3 s, up to 1 by 6 s, down again by 9 s
        Assert.True(alphas[25] < alphas[5]);
        Assert.True(alphas[29] <= 0.05f);
        Assert.True(alphas[55] > alphas[35]);
        Assert.True(alphas[85] < alphas[65]);

        // stopped while fading in: it comes up to full alpha and stays there
        text.GetComponent<FadeTextInOut>().blinking = false;
        // After the 100 frames above, the label is past 9 s and so, by the timing above, in a
        // fade-in when blinking is turned off.
        Engine.Run(3);
        for (int i = 0; i < 100; i++)
        {
            Engine.Frame(0.1f);
            // Exact equality: the stopped fade must land on 1 exactly and stay there, not just
            // come close.
            Assert.Equal(1f, text.color.a);
        }
    }
}
