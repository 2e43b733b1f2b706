// Stand-in for Unity's CharacterController (UnityEngine): ground is the plane y = 0; solid boxes stop sideways moves.
namespace UnityEngine
{
    public class CharacterController : Collider
    {
        private const float Epsilon = 1e-4f;

        public Vector3 center = new Vector3(0f, 1f, 0f);
        public float height = 2f;
        public float radius = 0.5f;
        private bool grounded;
        private CollisionFlags flags;

        public bool isGrounded { get { return grounded; } }

        public CollisionFlags collisionFlags { get { return flags; } }

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position + Vector3.Scale(center, s), Vector3.Scale(new Vector3(radius * 2f, height, radius * 2f), Abs(s)));
            }
        }

        /// <summary>Moves by the motion: the x part is cancelled if it would run into a solid collider (Sides);
        /// falling through y = 0 from above puts the bottom on the ground; resting on it (not rising) is grounded too (Below).</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            flags = CollisionFlags.None;
            grounded = false;
            Bounds before = bounds;

            if (motion.x != 0f)
            {
                Bounds moved = new Bounds(before.center + new Vector3(motion.x, 0f, 0f), before.size);
                foreach (Collider other in Engine.LiveColliders())
                {
                    if (other.isTrigger || other.gameObject.isPrefab || IsOwn(other))
                        continue;
                    Bounds ob = other.bounds;
                    if (Engine.Overlap(moved, ob) && !Engine.Overlap(before, ob))
                    {
                        motion.x = 0f;
                        flags |= CollisionFlags.Sides;
                        break;
                    }
                }
            }

            transform.position = transform.position + motion;
            float bottomBefore = before.min.y;
            float bottom = bounds.min.y;
            if (bottomBefore >= -Epsilon && bottom < 0f)
            {
                transform.position = transform.position + new Vector3(0f, -bottom, 0f);
                flags |= CollisionFlags.Below;
                grounded = true;
            }
            else if (motion.y <= 0f && Mathf.Abs(bottom) <= Epsilon)
            {
                flags |= CollisionFlags.Below;
                grounded = true;
            }
            return flags;
        }

        private bool IsOwn(Collider other)
        {
            for (Transform t = other.transform; t != null; t = t.parent)
            {
                if (t == transform)
                    return true;
            }
            return false;
        }
    }
}
