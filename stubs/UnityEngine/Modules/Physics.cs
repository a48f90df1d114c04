// Stand-in for the Unity engine (UnityEngine): Physics queries (the world holds no physical shapes, so rays hit nothing), colliders and CharacterController.
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = new RaycastHit(); return false; }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) { return new RaycastHit[0]; }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return new Collider[0]; }
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = new RaycastHit(); return false; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class CapsuleCollider : Collider { }

    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4,
    }

    // There is no ground or wall to meet: a move goes sideways and up in full, and a move down is
    // taken as landing where the controller stands, so a character keeps the height it was placed at.
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float slopeLimit { get; set; } = 45f;
        public float skinWidth { get; set; } = 0.08f;
        public bool isGrounded { get; private set; }
        // The speed of the last move, in units per second.
        public Vector3 velocity { get; private set; }

        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 step = motion;
            CollisionFlags flags = CollisionFlags.None;
            if (step.y < 0f) { step.y = 0f; flags = CollisionFlags.Below; }
            isGrounded = flags == CollisionFlags.Below;
            if (enabled) transform.position = transform.position + step;
            float dt = Time.deltaTime;
            velocity = dt > 0f ? step / dt : Vector3.zero;
            return flags;
        }

        // Moves at speed (per second) for this frame; gravity has no ground to pull towards.
        public bool SimpleMove(Vector3 speed)
        {
            Move(new Vector3(speed.x, 0f, speed.z) * Time.deltaTime + Vector3.down);
            return isGrounded;
        }
    }
}
