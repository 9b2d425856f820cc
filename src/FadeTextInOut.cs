/*
 * Makes a TextMeshPro label pulse by chaining two coroutines. Fading out starts fading in when it
 * ends, and fading in starts fading out, so the single chain begun in Start keeps one fade running
 * at a time for as long as the component lives.
 */
using System.Collections;
using TMPro;
using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))]
public class FadeTextInOut : MonoBehaviour
{
    public TextMeshProUGUI text;
    public bool blinking = true;
    public float time = 3f;

    public void Start()
    {
        this.text = GetComponent<TextMeshProUGUI>();
        StartCoroutine(FadeTextToZeroAlpha(time));
    }

    public IEnumerator FadeTextToFullAlpha(float t)
    {
        var i = text;
        i.color = new Color(i.color.r, i.color.g, i.color.b, 0);
        while (i.color.a < 1.0f)
        {
            // Each frame adds deltaTime/t, so with t = 3 a fade takes about 3 seconds, roughly 180
            // frames at 60 fps. The last step can overshoot past 1, but the next fade resets alpha
            // first.
            i.color = new Color(i.color.r, i.color.g, i.color.b, i.color.a + (Time.deltaTime / t));
            yield return null;
        }

        // The next fade's duration comes from the time field, not t, so changes to time take
        // effect from the next fade.
        StartCoroutine(FadeTextToZeroAlpha(time));
    }

    public IEnumerator FadeTextToZeroAlpha(float t)
    {
        var i = text;
        i.color = new Color(i.color.r, i.color.g, i.color.b, 1);
        // The blinking flag is checked only here: while it is off, the text is held at full alpha.
        while (i.color.a > 0.0f)
        {
            i.color = new Color(i.color.r, i.color.g, i.color.b, blinking ? i.color.a - (Time.deltaTime / t) : 1);
            yield return null;
        }

        StartCoroutine(FadeTextToFullAlpha(time));
    }
}
