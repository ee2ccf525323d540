// Stand-in for the Unity engine's Transform and RectTransform: the hierarchy, local and world position and scale (no rotation).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        [field: SerializeField] public Vector3 localPosition { get; set; }

        [field: SerializeField] public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent => parentTransform;

        public int childCount => children.Count;

        public Vector3 lossyScale => parent == null ? localScale : Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Unscale(value - parent.position, parent.lossyScale);
        }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var oldPosition = position;
            var oldScale = lossyScale;
            Link(newParent);
            if (worldPositionStays)
            {
                position = oldPosition;
                localScale = parent == null ? oldScale : Unscale(oldScale, parent.lossyScale);
            }
            gameObject.RefreshTree();
        }

        internal void Link(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        // This transform and its descendants, depth first; with activeOnly, objects inactive in hierarchy are left out.
        internal IEnumerable<Transform> Tree(bool activeOnly = false)
        {
            if (activeOnly && !gameObject.activeInHierarchy)
                yield break;
            yield return this;
            foreach (var child in children.ToArray())
                foreach (var t in child.Tree(activeOnly))
                    yield return t;
        }

        static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        static Vector3 Unscale(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
    }

    public class RectTransform : Transform
    {
        // Anchors and pivot are taken as centred, so the anchored position is the local position's x and y.
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        [field: SerializeField] public Vector2 sizeDelta { get; set; }
    }
}
