// Stand-in for Unity's Coroutine (UnityEngine): a running routine the engine resumes each frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int lastStepFrame;
        internal double resumeTime;
        internal Coroutine waitFor;

        internal Coroutine() { }
    }
}
