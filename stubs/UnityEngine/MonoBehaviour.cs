// Stand-in for Unity's MonoBehaviour (UnityEngine): messages by reflection, coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool onEnabled;
        internal bool started;

        /// <summary>Runs the routine up to its first yield at once; the engine resumes it on later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        /// <summary>Invokes the named method (private included) and runs it as a coroutine; StopCoroutine(name) can stop it.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, 0);
            if (m == null)
            {
                Debug.Log("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        /// <summary>Stops the coroutines of this behaviour started with StartCoroutine(methodName).</summary>
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }

        public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }

        internal override void CopyFrom(Component original, Cloner cloner)
        {
            enabled = ((Behaviour)original).enabled;
            cloner.CopyFields(original, this, typeof(MonoBehaviour));
        }
    }
}
