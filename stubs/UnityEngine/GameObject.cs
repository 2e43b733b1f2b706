// Stand-in for Unity's GameObject (UnityEngine).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// GameObject keeps its components in one list, and lookups return the first match in the order
    /// they were added. DestroyHierarchy tears the object and its children down and marks each of
    /// them destroyed at once, so Object.Destroy removes a GameObject within the same frame,
    /// whereas Unity delays destruction until after the current Update loop.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private readonly Transform transformComponent;
        private bool active = true;
        internal bool isPrefab;
        internal bool dontDestroyOnLoad;
        internal bool pending;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transformComponent = new Transform();
            Attach(transformComponent);
            Engine.Register(this);
        }

        public Transform transform { get { return transformComponent; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transformComponent.parent;
                return active && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public Collider collider { get { return GetComponent<Collider>(); } }

        public Animation animation { get { return GetComponent<Animation>(); } }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Engine.RefreshTree(this);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(System.Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_Type0) == null)
                    AddComponent(req.m_Type0);
            }
            Component c = (Component)System.Activator.CreateInstance(type, true);
            Attach(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                    return t;
            }
            return default(T);
        }

        public Component GetComponent(System.Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        /// <summary>Self and active descendants, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default(T);
            T found = GetComponent<T>();
            if (found != null)
                return found;
            foreach (Transform child in transformComponent.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        /// <summary>Self and ancestors.</summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transformComponent; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false, true); }

        public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true, true); }

        /// <summary>The first active scene object with that name, or null.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneSnapshot())
            {
                // Only the whole name is compared, so a name containing '/' never matches as a
                // hierarchy path here, unlike Unity's GameObject.Find, which walks the hierarchy
                // for such names.
                if (go.name == name && go.activeInHierarchy)
                    return go;
            }
            return null;
        }

        internal void DestroyHierarchy()
        {
            if (destroyed)
                return;
            Transform parent = transformComponent.parent;
            if (parent != null)
                parent.children.Remove(transformComponent);
            DestroyTree();
        }

        private void DestroyTree()
        {
            foreach (Transform child in transformComponent.children.ToArray())
                child.gameObject.DestroyTree();
            foreach (Component c in components.ToArray())
                Engine.ComponentDestroyed(c);
            destroyed = true;
            Engine.Unregister(this);
        }

        internal void DestroyComponent(Component c)
        {
            if (c is Transform)
                throw new System.InvalidOperationException("Destroying the Transform is not allowed");
            components.Remove(c);
            Engine.ComponentDestroyed(c);
        }
    }
}
