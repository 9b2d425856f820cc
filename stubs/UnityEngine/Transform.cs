// Stand-in for Unity's Transform and RectTransform: a hierarchy of objects with local positions
// that add up to world positions (scale does not enter positions here).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent => parentTransform;

        public Vector3 position
        {
            // World position is the plain sum of local positions up the chain, unlike Unity, where
            // each parent's rotation also turns the child's offset.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else Engine.roots.Add(gameObject);
            if (worldPositionStays) position = world;
            bool nowActive = gameObject.activeInHierarchy;
            if (!wasActive && nowActive) Engine.ActivateHierarchy(gameObject);
            if (wasActive && !nowActive) Engine.DeactivateHierarchy(gameObject);
        }

        /// <summary>The direct child of that name; a name with '/' is a path down the hierarchy.</summary>
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (var part in name.Split('/'))
            {
                Transform found = null;
                foreach (var child in current.children)
                {
                    if (child.gameObject.name == part && !child.destroyed) { found = child; break; }
                }
                if (found == null) return null;
                current = found;
            }
            return current;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
        public Vector2 anchorMin;
        public Vector2 anchorMax;
    }
}
