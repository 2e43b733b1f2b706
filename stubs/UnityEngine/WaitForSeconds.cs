// Stand-in for Unity's WaitForSeconds (UnityEngine): a coroutine yield that waits game time.
namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
