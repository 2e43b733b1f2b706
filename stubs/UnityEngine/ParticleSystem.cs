// Stand-in for Unity's ParticleSystem (UnityEngine): only whether it plays.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }

        public void Stop() { playing = false; }
    }
}
