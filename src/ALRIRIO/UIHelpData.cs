/*
 * Serializable help entry whose description gets a 3-to-5-line inspector text area.
 */
using System;
using UnityEngine;

namespace ALRIRIO
{
    [Serializable]
    public class UIHelpData
    {
        public string id;
        public string title;
        [TextArea(3, 5)]
        public string description;
    }
}
