// Stand-in for Unity's engine core (UnityEngine, internal): finds and calls message methods by reflection.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Send calls every live MonoBehaviour on the object without checking whether the object is
    /// active in the hierarchy, unlike Unity, whose SendMessage is not delivered to inactive
    /// objects. A message with no receiver is only written out with Debug.Log, where Unity reports
    /// an error.
    /// </summary>
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(System.Type, string, int), MethodInfo> cache = new Dictionary<(System.Type, string, int), MethodInfo>();

        /// <summary>The method of that name with that many parameters, private included, up the class chain.</summary>
        internal static MethodInfo Find(System.Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (cache.TryGetValue(key, out MethodInfo found))
                return found;
            for (System.Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && m.GetParameters().Length == paramCount && !m.ContainsGenericParameters)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                    break;
            }
            cache[key] = found;
            return found;
        }

        /// <summary>Calls an engine message (no arguments) on one behaviour; an IEnumerator result runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, 0);
            if (m == null)
                return;
            object result = Invoke(m, mb, null);
            if (result is IEnumerator routine)
                Engine.StartCoroutine(mb, routine, null);
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                EngineHost.ReportException(e.InnerException, target.GetType().Name + "." + m.Name);
                return null;
            }
        }

        /// <summary>SendMessage: calls the method on every MonoBehaviour of the object (one argument, or none).</summary>
        internal static void Send(GameObject go, string name, object value, bool hasValue, bool requireReceiver)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed)
                    continue;
                MethodInfo one = Find(mb.GetType(), name, 1);
                if (one != null && (!hasValue || value == null || one.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                {
                    received = true;
                    object arg = value;
                    System.Type pt = one.GetParameters()[0].ParameterType;
                    if (arg == null && pt.IsValueType)
                        arg = System.Activator.CreateInstance(pt);
                    Invoke(one, mb, new object[] { arg });
                    continue;
                }
                MethodInfo none = Find(mb.GetType(), name, 0);
                if (none != null)
                {
                    received = true;
                    Invoke(none, mb, null);
                }
            }
            if (!received && requireReceiver)
                Debug.Log("SendMessage " + name + " has no receiver! (" + go.name + ")");
        }
    }
}
