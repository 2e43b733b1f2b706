// Stand-in for HOTween's Tweener (Holoville.HOTween): one running tween of a target's Vector3 properties.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    /// <summary>
    /// Drives the target's public Vector3 properties from start to end values as Advance adds time,
    /// writing the exact end values once t reaches 1; unlike HOTween, which also tweens fields and
    /// other types such as float and Color, any other member throws ArgumentException.
    /// </summary>
    public class Tweener
    {
        private struct Channel
        {
            public PropertyInfo property;
            public Vector3 from;
            public Vector3 to;
        }

        internal readonly object target;
        private readonly float duration;
        private readonly EaseType ease;
        private readonly TweenDelegate.TweenCallback onComplete;
        private readonly List<Channel> channels = new List<Channel>();
        private float elapsed;

        internal Tweener(object target, float duration, TweenParms p, bool isFrom)
        {
            this.target = target;
            this.duration = duration;
            ease = p.easeType;
            onComplete = p.onComplete;
            foreach (KeyValuePair<string, object> prop in p.props)
            {
                PropertyInfo pi = target.GetType().GetProperty(prop.Key, BindingFlags.Instance | BindingFlags.Public);
                if (pi == null || pi.PropertyType != typeof(Vector3))
                    throw new System.ArgumentException("HOTween stand-in: no Vector3 property '" + prop.Key + "' on " + target.GetType().Name);
                Vector3 current = (Vector3)pi.GetValue(target);
                Vector3 given = (Vector3)prop.Value;
                if (isFrom)
                {
                    pi.SetValue(target, given);
                    channels.Add(new Channel { property = pi, from = given, to = current });
                }
                else
                    channels.Add(new Channel { property = pi, from = current, to = given });
            }
        }

        /// <summary>Advances the tween; true when it has ended.</summary>
        internal bool Advance(float deltaTime)
        {
            elapsed += deltaTime;
            float t = duration <= 0f ? 1f : elapsed / duration;
            bool end = t >= 1f;
            float c = end ? 1f : Curve(ease, t);
            foreach (Channel ch in channels)
                ch.property.SetValue(target, end ? ch.to : ch.from + (ch.to - ch.from) * c);
            return end;
        }

        internal void Complete()
        {
            if (onComplete == null)
                return;
            try
            {
                onComplete();
            }
            catch (System.Exception e)
            {
                EngineHost.ReportException(e, "HOTween OnComplete " + onComplete.Method.Name);
            }
        }

        private static float Curve(EaseType ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case EaseType.Linear:
                    return t;
                case EaseType.EaseOutQuad:
                    return -t * (t - 2f);
                case EaseType.EaseInOutQuad:
                    return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case EaseType.EaseInBack:
                    return t * t * ((s + 1f) * t - s);
                case EaseType.EaseOutBack:
                    t -= 1f;
                    return t * t * ((s + 1f) * t + s) + 1f;
                case EaseType.EaseInOutBack:
                {
                    float s2 = s * 1.525f;
                    t *= 2f;
                    if (t < 1f)
                        return 0.5f * (t * t * ((s2 + 1f) * t - s2));
                    t -= 2f;
                    return 0.5f * (t * t * ((s2 + 1f) * t + s2) + 2f);
                }
                case EaseType.EaseOutElastic:
                {
                    const float period = 0.3f;
                    return (float)(System.Math.Pow(2, -10 * t) * System.Math.Sin((t - period / 4f) * (2 * System.Math.PI) / period)) + 1f;
                }
                case EaseType.EaseInBounce:
                    return 1f - BounceOut(1f - t);
                // Ease types with no case here fall back to linear, unlike HOTween, which gives
                // each its own curve.
                default:
                    return t;
            }
        }

        private static float BounceOut(float t)
        {
            if (t < 1f / 2.75f)
                return 7.5625f * t * t;
            if (t < 2f / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
