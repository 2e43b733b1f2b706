// Stand-in for Unity's Mathf (UnityEngine).
namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)System.Math.PI;

        public static float Abs(float f) { return System.Math.Abs(f); }
        public static float Atan(float f) { return (float)System.Math.Atan(f); }
        public static float Sqrt(float f) { return (float)System.Math.Sqrt(f); }
        public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }
    }
}
