// Stand-in for Unity's AnimationClip (UnityEngine): a named clip of some length.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length = 1f;
    }
}
