// Stand-in for Unity's Coroutine (UnityEngine): a running routine the engine resumes each frame.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal bool done;
        internal int lastStepFrame;
        internal double resumeTime;

        internal Coroutine() { }
    }
}
