// Stand-in for HOTween's TweenParms (Holoville.HOTween): properties to tween, ease and completion callback.
using System.Collections.Generic;

namespace Holoville.HOTween
{
    /// <summary>
    /// Collects tween settings by chained calls; unlike HOTween, the amplitude overload discards
    /// its amplitude.
    /// </summary>
    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal EaseType easeType = EaseType.EaseOutQuad;
        internal TweenDelegate.TweenCallback onComplete;

        public TweenParms Prop(string propertyName, object endValue)
        {
            props.Add(new KeyValuePair<string, object>(propertyName, endValue));
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            this.easeType = easeType;
            return this;
        }

        public TweenParms Ease(EaseType easeType, float amplitude)
        {
            this.easeType = easeType;
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallback callback)
        {
            onComplete = callback;
            return this;
        }
    }
}
