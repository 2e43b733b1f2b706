// Stand-in for Unity's AnimationState (UnityEngine): one clip's playback in an Animation.
namespace UnityEngine
{
    public sealed class AnimationState
    {
        internal readonly AnimationClip clip;
        private readonly string stateName;

        public float speed = 1f;
        public float normalizedTime;
        public bool enabled;

        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            stateName = name;
        }

        public string name { get { return stateName; } }

    }
}
