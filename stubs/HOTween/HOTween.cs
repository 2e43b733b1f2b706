// Stand-in for HOTween (Holoville.HOTween): tweens advanced by EngineHost.Frame.
using System.Collections.Generic;

namespace Holoville.HOTween
{
    public static class HOTween
    {
        private static readonly List<Tweener> tweens = new List<Tweener>();

        /// <summary>Tweens the target's properties from their current values to the given ones.</summary>
        public static Tweener To(object target, float duration, TweenParms parms)
        {
            Tweener t = new Tweener(target, duration, parms, false);
            tweens.Add(t);
            return t;
        }

        /// <summary>Sets the properties to the given values at once and tweens them back to the values they had.</summary>
        public static Tweener From(object target, float duration, TweenParms parms)
        {
            Tweener t = new Tweener(target, duration, parms, true);
            tweens.Add(t);
            return t;
        }

        /// <summary>Drops every tween of the target (no OnComplete).</summary>
        public static int Kill(object target)
        {
            return tweens.RemoveAll(t => ReferenceEquals(t.target, target));
        }

        internal static void Advance(float deltaTime)
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (!tweens.Contains(t))
                    continue;
                if (t.target is UnityEngine.Object o && o == null)
                {
                    tweens.Remove(t);
                    continue;
                }
                if (t.Advance(deltaTime))
                {
                    tweens.Remove(t);
                    t.Complete();
                }
            }
        }

        internal static void Clear() { tweens.Clear(); }
    }
}
