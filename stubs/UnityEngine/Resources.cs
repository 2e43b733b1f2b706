// Stand-in for Unity's Resources (UnityEngine): registered prefabs, else Resources/<path>.txt beside the program.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static Object Load(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject prefab) && prefab != null)
                return prefab;
            // Unity loads built-in Resources assets; this stub reads a loose .txt file.
            string file = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".txt");
            if (System.IO.File.Exists(file))
                return new TextAsset(System.IO.File.ReadAllText(file)) { name = System.IO.Path.GetFileName(path) };
            return null;
        }
    }
}
