/*
 * Helpers that build scene objects: each object gets a RectTransform, an optional parent and a
 * local position, then components, texts and click listeners are added to it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>The scenes of the example, built in code as a scene file would hold them.</summary>
public static partial class Scenes
{
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name, typeof(RectTransform));
        // Parenting with worldPositionStays false makes x and y local to the parent; with no
        // parent they are world coordinates.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
        => Obj(name, parent, x, y).AddComponent<T>();

    static TextMeshProUGUI Text(string name, Transform parent, string text = "")
    {
        var t = Add<TextMeshProUGUI>(name, parent);
        t.text = text;
        return t;
    }

    static Button ButtonWith(GameObject go, UnityAction onClick)
    {
        // Reuses a Button already on the object, so a second call adds one more persistent
        // listener to that button.
        var button = go.GetComponent<Button>() ?? go.AddComponent<Button>();
        button.onClick.AddPersistentListener(onClick);
        return button;
    }
}
