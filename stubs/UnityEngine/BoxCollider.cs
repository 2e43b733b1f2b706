// Stand-in for Unity's BoxCollider (UnityEngine).
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, bounds here ignore rotation.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position + Vector3.Scale(center, s), Vector3.Scale(size, Abs(s)));
            }
        }
    }
}
