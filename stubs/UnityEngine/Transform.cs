// Stand-in for Unity's Transform (UnityEngine): hierarchy, position and scale (rotation is kept but not applied).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 localPos;
        private Vector3 scale = Vector3.one;
        private Vector3 localEuler;

        internal Transform() { }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // A reparent keeps only the world position; Unity also keeps world rotation and
                // scale, but here local scale and angles stay, so those change.
                Vector3 world = position;
                SetParentRaw(value);
                position = world;
                Engine.RefreshTree(gameObject);
            }
        }

        internal void SetParentRaw(Transform value)
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null)
                value.children.Add(this);
        }

        internal Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Vector3 localScale
        {
            get { return scale; }
            set { scale = value; }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPos); }
            set
            {
                if (parentTransform == null)
                {
                    localPos = value;
                    return;
                }
                Vector3 s = parentTransform.lossyScale;
                Vector3 d = value - parentTransform.position;
                localPos = new Vector3(d.x / (s.x == 0f ? 1f : s.x), d.y / (s.y == 0f ? 1f : s.y), d.z / (s.z == 0f ? 1f : s.z));
            }
        }

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(localEuler); }
            set { localEuler = value.eulerAngles; }
        }

        /// <summary>World Euler angles: the parent chain's angles added up (no real rotation maths).</summary>
        public Vector3 eulerAngles
        {
            get { return parentTransform == null ? localEuler : parentTransform.eulerAngles + localEuler; }
            set { localEuler = parentTransform == null ? value : value - parentTransform.eulerAngles; }
        }

        public int childCount { get { return children.Count; } }

        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the list, where Unity
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>The direct child with that name, active or not, or null.</summary>
        public Transform FindChild(string name)
        {
            // Only a direct child's exact name matches; Unity's Find also takes a slash-separated
            // path.
            foreach (Transform child in children)
            {
                if (child.name == name)
                    return child;
            }
            return null;
        }

        public void Translate(Vector3 translation) { position = position + translation; }

        /// <summary>Rotation is not applied here, so a direction stays as it is.</summary>
        public Vector3 TransformDirection(Vector3 direction) { return direction; }

        internal override void CopyFrom(Component original, Cloner cloner)
        {
            Transform t = (Transform)original;
            localPos = t.localPos;
            scale = t.scale;
            localEuler = t.localEuler;
        }
    }
}
