// Stand-in for the Unity player that runs the game (not Unity API; only start/ and tests use it): scenes, frames, input, prefabs.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        private static string persistentDataPath = System.IO.Path.Combine(System.AppContext.BaseDirectory, "save");

        /// <summary>Exceptions thrown by game code the engine called (Unity logs them and goes on); cleared by Reset.</summary>
        public static readonly List<System.Exception> Exceptions = new List<System.Exception>();

        /// <summary>Registers a scene builder for LoadScene / Application.LoadLevel.</summary>
        public static void RegisterScene(string name, System.Action build) { Engine.scenes[name] = build; }

        /// <summary>Destroys the scene's objects (not DontDestroyOnLoad ones), runs the builder, then Awake/OnEnable for what it made.</summary>
        public static void LoadScene(string name) { Engine.LoadScene(name); }

        /// <summary>One frame: time, input edges, Start, Update, coroutines, animation, tweens, triggers, then a pending LoadLevel.</summary>
        public static void Frame(float deltaTime = 1f / 60f) { Engine.Frame(deltaTime); }

        public static void PressKey(KeyCode key) { Input.Press(key); }

        public static void ReleaseKey(KeyCode key) { Input.Release(key); }

        public static void MouseDown(Vector2 position) { Input.MouseDown(position); }

        public static void MouseMove(Vector2 position) { Input.MouseMove(position); }

        public static void MouseUp() { Input.MouseUp(); }

        /// <summary>Makes the object a prefab and lets Resources.Load(resourcePath) return it.</summary>
        public static void RegisterPrefab(string resourcePath, GameObject prefab)
        {
            MakePrefab(prefab);
            Resources.prefabs[resourcePath] = prefab;
        }

        /// <summary>Takes the object (and its children) out of the scene: an asset template for Instantiate.</summary>
        public static void MakePrefab(GameObject prefab) { Engine.MakePrefab(prefab); }

        /// <summary>The folder of PlayerPrefs' file; setting it makes PlayerPrefs re-read the file on next use.</summary>
        public static string PersistentDataPath
        {
            get { return persistentDataPath; }
            set
            {
                persistentDataPath = value;
                PlayerPrefs.DropCache();
            }
        }

        /// <summary>Destroys every scene object, clears tweens, pools, input, coroutines, a pending load and time; scenes and prefabs stay.</summary>
        public static void Reset()
        {
            Engine.Reset();
            Holoville.HOTween.HOTween.Clear();
            PathologicalGames.PoolManager.Pools.Clear();
            Input.Clear();
            Exceptions.Clear();
        }

        internal static void ReportException(System.Exception e, string where)
        {
            Exceptions.Add(e);
            Debug.Log("Exception in " + where + ": " + e);
        }
    }
}
