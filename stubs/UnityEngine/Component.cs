// Stand-in for Unity's Component (UnityEngine).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
            internal set { owner = value; }
        }

        public Transform transform { get { return owner.transform; } }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public Collider collider { get { return owner.collider; } }

        public Animation animation { get { return owner.animation; } }

        public bool CompareTag(string tag) { return owner.CompareTag(tag); }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }

        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }

        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }

        /// <summary>Instantiate's copy step: copies this component's own fields from the original (references remapped).</summary>
        internal virtual void CopyFrom(Component original, Cloner cloner)
        {
            cloner.CopyFields(original, this, typeof(Component));
        }

        /// <summary>Called by the engine when this component is destroyed.</summary>
        internal virtual void OnEngineDestroy() { }
    }
}
