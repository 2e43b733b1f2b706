// Stand-in for Unity's AudioSource (UnityEngine): play state only, no sound.
namespace UnityEngine
{
    /// <summary>
    /// Keeps only play state; Unity's AudioSource also plays sound.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        private bool playing;
        private bool paused;

        public bool isPlaying { get { return playing && !paused; } }

        public void Play()
        {
            playing = true;
            paused = false;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        public void Pause() { paused = true; }

        public void UnPause() { paused = false; }
    }
}
