// Stand-in for HOTween's TweenDelegate (Holoville.HOTween): the callback types.
namespace Holoville.HOTween
{
    public static class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}
