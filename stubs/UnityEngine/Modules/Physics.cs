// Stand-in for the Unity engine (UnityEngine): Physics queries (a ray hits the box colliders a scene or prefab places, such as a map's ground or a role's shape; nothing else is a physical shape), colliders and CharacterController.
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = new RaycastHit(); return false; }
        /// <summary>Every enabled box collider on a live object of the mask's layers that the ray meets within maxDistance.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            System.Collections.Generic.List<RaycastHit> hits = new System.Collections.Generic.List<RaycastHit>();
            foreach (GameObject go in Host.AllLiveObjects())
            {
                if ((layerMask & (1 << go.layer)) == 0) continue;
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    RaycastHit hit;
                    if (box.enabled && box.Hit(ray, maxDistance, out hit)) hits.Add(hit);
                }
            }
            return hits.ToArray();
        }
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

        /// <summary>Where the ray enters the box (in its object's space, so turned and scaled with it), within maxDistance.</summary>
        internal bool Hit(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            float enter = 0f, exit = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float min = center[axis] - size[axis] / 2f, max = center[axis] + size[axis] / 2f;
                if (Mathf.Abs(d[axis]) < 1e-6f)
                {
                    if (o[axis] < min || o[axis] > max) return false;
                    continue;
                }
                float t1 = (min - o[axis]) / d[axis], t2 = (max - o[axis]) / d[axis];
                enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                exit = Mathf.Min(exit, Mathf.Max(t1, t2));
                if (enter > exit) return false;
            }
            Vector3 point = transform.TransformPoint(o + d * enter);
            float distance = Vector3.Distance(ray.origin, point);
            if (distance > maxDistance) return false;
            hit = new RaycastHit { point = point, distance = distance, collider = this };
            return true;
        }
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
