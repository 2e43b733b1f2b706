// Stand-in for Unity's engine core (UnityEngine, internal): the scene, message timing, coroutines and the frame loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the scene list and runs each frame in a fixed order: Start for live behaviours not yet
    /// started, Update, coroutine steps, Animation, HOTween, then trigger checks, with a level load
    /// put off to the frame's end; suspend holds back Awake and OnEnable while a scene or clone is
    /// built. Unlike Unity, the frame sends no FixedUpdate or LateUpdate.
    /// </summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        private static readonly List<GameObject> pendingObjects = new List<GameObject>();
        internal static int suspend;
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool inFrame;
        internal static string pendingLoad;
        private static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();

        internal static List<GameObject> SceneSnapshot() { return new List<GameObject>(scene); }

        internal static void Register(GameObject go)
        {
            scene.Add(go);
            if (suspend > 0)
            {
                go.pending = true;
                pendingObjects.Add(go);
            }
        }

        internal static void Unregister(GameObject go) { scene.Remove(go); }

        internal static void MakePrefab(GameObject go)
        {
            if (go.transform.parent != null)
            {
                Vector3 world = go.transform.position;
                go.transform.SetParentRaw(null);
                go.transform.localPosition = world;
            }
            MarkPrefab(go);
        }

        private static void MarkPrefab(GameObject go)
        {
            go.isPrefab = true;
            scene.Remove(go);
            foreach (Transform child in go.transform.children)
                MarkPrefab(child.gameObject);
        }

        /// <summary>Ends a deferral (scene build, Instantiate): Awake then OnEnable for the new active objects, in creation order.</summary>
        internal static void ProcessPending()
        {
            if (suspend > 0)
                return;
            List<GameObject> batch = new List<GameObject>(pendingObjects);
            pendingObjects.Clear();
            foreach (GameObject go in batch)
                go.pending = false;
            foreach (GameObject go in batch)
            {
                if (go.destroyed || go.isPrefab || !go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed)
                        Refresh(mb);
                }
            }
        }

        internal static void ComponentAdded(Component c)
        {
            GameObject go = c.gameObject;
            if (suspend > 0 && !go.pending)
            {
                go.pending = true;
                pendingObjects.Add(go);
            }
            if (c is MonoBehaviour mb)
                Refresh(mb);
        }

        /// <summary>Brings a behaviour's messages in line with its state: Awake once when first active, OnEnable/OnDisable as it becomes active-and-enabled or stops.</summary>
        internal static void Refresh(MonoBehaviour mb)
        {
            GameObject go = mb.gameObject;
            if (mb.destroyed || go.isPrefab || (suspend > 0 && go.pending))
                return;
            if (!go.activeInHierarchy)
            {
                if (mb.onEnabled)
                {
                    mb.onEnabled = false;
                    Messages.Call(mb, "OnDisable");
                }
                StopCoroutines(mb, null);
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Messages.Call(mb, "Awake");
                if (mb.destroyed || !go.activeInHierarchy)
                    return;
            }
            bool want = mb.enabled;
            if (want && !mb.onEnabled)
            {
                mb.onEnabled = true;
                Messages.Call(mb, "OnEnable");
            }
            else if (!want && mb.onEnabled)
            {
                mb.onEnabled = false;
                Messages.Call(mb, "OnDisable");
            }
        }

        internal static void RefreshTree(GameObject go)
        {
            if (go.destroyed)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                    Refresh(mb);
            }
            foreach (Transform child in go.transform.children.ToArray())
                RefreshTree(child.gameObject);
        }

        internal static void ComponentDestroyed(Component c)
        {
            if (c.destroyed)
                return;
            if (c is MonoBehaviour mb && mb.onEnabled && !mb.gameObject.isPrefab)
            {
                mb.onEnabled = false;
                Messages.Call(mb, "OnDisable");
            }
            c.destroyed = true;
            if (c is MonoBehaviour m)
                StopCoroutines(m, null);
            c.OnEngineDestroy();
        }

        internal static bool IsLive(MonoBehaviour mb)
        {
            return !mb.destroyed && !mb.gameObject.isPrefab && mb.enabled && mb.onEnabled && mb.gameObject.activeInHierarchy;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy || owner.destroyed)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, methodName = methodName, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == owner && (methodName == null || co.methodName == methodName))
                    co.done = true;
            }
        }

        private static void Step(Coroutine co)
        {
            bool moved;
            try
            {
                moved = co.routine.MoveNext();
            }
            catch (System.Exception e)
            {
                co.done = true;
                EngineHost.ReportException(e, co.owner.GetType().Name + " coroutine " + (co.methodName ?? ""));
                return;
            }
            if (co.done)
                return;
            if (!moved)
            {
                co.done = true;
                return;
            }
            co.lastStepFrame = Time.frameCount;
            // Only WaitForSeconds delays resumption here; any other yielded value, a Coroutine
            // included, resumes next frame, whereas Unity waits for a yielded Coroutine to finish.
            co.resumeTime = co.routine.Current is WaitForSeconds w ? Time.gameTime + w.seconds : 0;
        }

        private static void ResumeCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.lastStepFrame >= Time.frameCount)
                    continue;
                if (Time.gameTime + 1e-6 < co.resumeTime)
                    continue;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- the frame ----

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in scene)
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb)
                        list.Add(mb);
                }
            }
            return list;
        }

        internal static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.frameCount++;
            Time.gameTime += deltaTime;
            Input.BeginFrame();
            inFrame = true;
            try
            {
                foreach (MonoBehaviour mb in Behaviours())
                {
                    if (!mb.started && IsLive(mb))
                    {
                        mb.started = true;
                        Messages.Call(mb, "Start");
                    }
                }
                foreach (MonoBehaviour mb in Behaviours())
                {
                    if (mb.started && IsLive(mb))
                        Messages.Call(mb, "Update");
                }
                ResumeCoroutines();
                foreach (GameObject go in SceneSnapshot())
                {
                    if (!go.destroyed && go.activeInHierarchy)
                    {
                        Animation anim = go.GetComponent<Animation>();
                        if (anim != null && anim.enabled)
                            anim.Advance(deltaTime);
                    }
                }
                Holoville.HOTween.HOTween.Advance(deltaTime);
                CheckTriggers();
            }
            finally
            {
                inFrame = false;
            }
            if (pendingLoad != null)
            {
                string level = pendingLoad;
                pendingLoad = null;
                LoadScene(level);
            }
        }

        // ---- triggers ----

        private static bool Live(Collider c)
        {
            return !c.destroyed && c.enabled && !c.gameObject.isPrefab && c.gameObject.activeInHierarchy;
        }

        internal static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y && amin.z < bmax.z && amax.z > bmin.z;
        }

        internal static List<Collider> LiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in scene)
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components)
                {
                    if (c is Collider col && col.enabled)
                        list.Add(col);
                }
            }
            return list;
        }

        private static void CheckTriggers()
        {
            List<Collider> cols = LiveColliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    // Unlike Unity, no Rigidbody is needed on either collider, and only
                    // OnTriggerEnter is sent here; OnTriggerStay and OnTriggerExit never are.
                    if (!(a.isTrigger || b.isTrigger) || !Live(a) || !Live(b))
                        continue;
                    if (a.gameObject == b.gameObject || !Overlap(a.bounds, b.bounds))
                        continue;
                    now.Add((a, b));
                    if (overlapping.Contains((a, b)))
                        continue;
                    SendTrigger(a.gameObject, b);
                    SendTrigger(b.gameObject, a);
                }
            }
            overlapping = now;
        }

        private static void SendTrigger(GameObject go, Collider other)
        {
            if (go.destroyed)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    System.Reflection.MethodInfo m = Messages.Find(mb.GetType(), "OnTriggerEnter", 1);
                    if (m != null)
                        Messages.Invoke(m, mb, new object[] { other });
                }
            }
        }

        // ---- scenes ----

        internal static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();

        internal static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out System.Action build))
                throw new System.ArgumentException("Scene '" + name + "' is not registered");
            foreach (GameObject go in SceneSnapshot())
            {
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad)
                    go.DestroyHierarchy();
            }
            suspend++;
            try
            {
                build();
            }
            finally
            {
                suspend--;
            }
            ProcessPending();
        }

        internal static void Reset()
        {
            foreach (GameObject go in SceneSnapshot())
            {
                if (!go.destroyed && go.transform.parent == null)
                    go.DestroyHierarchy();
            }
            scene.Clear();
            pendingObjects.Clear();
            suspend = 0;
            coroutines.Clear();
            overlapping.Clear();
            pendingLoad = null;
            inFrame = false;
            Time.frameCount = 0;
            Time.gameTime = 0;
            Time.deltaTime = 0f;
        }
    }
}
