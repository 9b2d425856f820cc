using UnityEngine;

namespace ALRIRIO
{
    public static class TransformExtensions
    {
        /// <summary>
        /// The first child of that name at any depth below the transform, or null.
        /// </summary>
        public static Transform FindDeepChild(this Transform parent, string name)
        {
            foreach (Transform child in parent)
            {
                if (child.name == name)
                {
                    return child;
                }
                Transform found = child.FindDeepChild(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
