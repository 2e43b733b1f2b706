// Stand-in for Unity's Time (UnityEngine); EngineHost.Frame advances it.
namespace UnityEngine
{
    public static class Time
    {
        internal static double gameTime;

        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }
}
