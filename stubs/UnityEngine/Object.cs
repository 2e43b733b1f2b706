// Stand-in for Unity's Object (UnityEngine): a destroyed object compares equal to null.
namespace UnityEngine
{
    /// <summary>
    /// Instantiate accepts only GameObjects and throws ArgumentException for anything else, unlike
    /// Unity, which also clones a passed component together with its GameObject and returns the
    /// copy of that component.
    /// </summary>
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other)
        {
            if (other == null)
                return destroyed;
            Object o = other as Object;
            return !ReferenceEquals(o, null) && this == o;
        }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name; }

        /// <summary>Clones a GameObject (children, components, inner references remapped).</summary>
        public static Object Instantiate(Object original)
        {
            if (original is GameObject go)
                return Cloner.Clone(go);
            throw new System.ArgumentException("Instantiate: only GameObjects can be cloned here");
        }

        /// <summary>Destroys at once: a GameObject with its whole hierarchy, a Component alone.</summary>
        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            if (obj is GameObject go)
                go.DestroyHierarchy();
            else if (obj is Component c)
                c.gameObject.DestroyComponent(c);
            else
                obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        /// <summary>A T on an active scene object, or null.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.SceneSnapshot())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components)
                {
                    if (c is T t)
                        return t;
                }
            }
            return null;
        }
    }
}
