// Stand-in for Unity's Application (UnityEngine): level loading through EngineHost's scenes, the save folder.
namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath { get { return EngineHost.PersistentDataPath; } }

        /// <summary>During a frame the load happens at the end of that frame; otherwise at once.</summary>
        public static void LoadLevel(string name)
        {
            if (Engine.inFrame)
                Engine.pendingLoad = name;
            else
                Engine.LoadScene(name);
        }
    }
}
