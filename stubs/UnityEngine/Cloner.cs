// Stand-in for Unity's engine core (UnityEngine, internal): Instantiate's copy of a GameObject hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Copies a GameObject tree for Instantiate, remapping references that point inside it to their
    /// copies; unlike Unity, which copies only serialized fields and leaves the rest at defaults,
    /// it copies every instance field, private ones and delegates included.
    /// </summary>
    internal sealed class Cloner
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        private readonly Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);

        internal static GameObject Clone(GameObject original)
        {
            Cloner cloner = new Cloner();
            GameObject root;
            Engine.suspend++;
            try
            {
                List<(Component, Component)> pairs = new List<(Component, Component)>();
                root = cloner.CloneTree(original, pairs);
                root.name = original.name + "(Clone)";
                foreach ((Component from, Component to) in pairs)
                    to.CopyFrom(from, cloner);
                root.transform.localPosition = original.transform.position;
            }
            finally
            {
                Engine.suspend--;
            }
            Engine.ProcessPending();
            return root;
        }

        private GameObject CloneTree(GameObject original, List<(Component, Component)> pairs)
        {
            GameObject clone = new GameObject(original.name);
            clone.tag = original.tag;
            clone.layer = original.layer;
            if (!original.activeSelf)
                clone.SetActive(false);
            map[original] = clone;
            foreach (Component c in original.components)
            {
                Component copy = c is Transform ? clone.transform : (Component)System.Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform))
                    clone.Attach(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childClone = CloneTree(child.gameObject, pairs);
                childClone.transform.SetParentRaw(clone.transform);
            }
            return clone;
        }

        /// <summary>Copies every instance field declared below 'stopAt' in the class chain, remapping references.</summary>
        internal void CopyFields(object from, object to, System.Type stopAt)
        {
            for (System.Type t = from.GetType(); t != null && t != stopAt && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Flags))
                    f.SetValue(to, Remap(f.GetValue(from)));
            }
        }

        /// <summary>A reference into the cloned hierarchy becomes the clone's part; arrays, lists and the game's serializable classes are copied; the rest is shared.</summary>
        internal object Remap(object value)
        {
            if (value == null)
                return null;
            System.Type type = value.GetType();
            if (type.IsValueType || value is string)
                return value;
            if (map.TryGetValue(value, out object mapped))
                return mapped;
            if (value is Object)
                return value;
            if (value is System.Array array)
            {
                System.Array copy = (System.Array)array.Clone();
                map[value] = copy;
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i)), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)System.Activator.CreateInstance(type);
                map[value] = list;
                foreach (object item in (IList)value)
                    list.Add(Remap(item));
                return list;
            }
            if (value is System.Delegate del)
            {
                System.Delegate result = null;
                foreach (System.Delegate d in del.GetInvocationList())
                {
                    System.Delegate one = d;
                    if (d.Target != null && map.TryGetValue(d.Target, out object target))
                        one = System.Delegate.CreateDelegate(d.GetType(), target, d.Method);
                    result = System.Delegate.Combine(result, one);
                }
                return result;
            }
            if (System.Attribute.IsDefined(type, typeof(System.SerializableAttribute)) && type.Assembly != typeof(object).Assembly && !type.IsSubclassOf(typeof(System.Delegate)))
            {
                object copy = memberwiseClone.Invoke(value, null);
                map[value] = copy;
                CopyFields(value, copy, typeof(object));
                return copy;
            }
            // Other reference types stay shared with the original here, whereas Unity gives a
            // field of a non-serializable class its default in the copy.
            return value;
        }
    }
}
