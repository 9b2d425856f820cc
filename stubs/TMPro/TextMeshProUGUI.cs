// Stand-in for TextMesh Pro's UI text: the text and its color, as the game sets them.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text = "";
    }
}
