// Stand-in for Unity's Camera (UnityEngine): enabled and its culling mask; nothing is drawn.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public int cullingMask = -1;
    }
}
