// Stand-in for HOTween's EaseType (Holoville.HOTween): the eases this game names.
namespace Holoville.HOTween
{
    public enum EaseType
    {
        Linear,
        EaseOutQuad,
        EaseInOutQuad,
        EaseInBack,
        EaseOutBack,
        EaseInOutBack,
        EaseOutElastic,
        EaseInBounce
    }
}
