// Stand-in for the engine (UnityEngine): colliders and rigidbodies. The engine stand-in (Engine.cs)
// finds their trigger overlaps each frame, in world space, as the engine's physics would.
namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var r = t.gameObject.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds
        {
            get
            {
                Vector3 h = size * 0.5f, lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
                for (int i = 0; i < 8; i++)
                {
                    var corner = new Vector3(center.x + ((i & 1) == 0 ? -h.x : h.x), center.y + ((i & 2) == 0 ? -h.y : h.y), center.z + ((i & 4) == 0 ? -h.z : h.z));
                    Vector3 w = transform.TransformPoint(corner);
                    lo = new Vector3(Mathf.Min(lo.x, w.x), Mathf.Min(lo.y, w.y), Mathf.Min(lo.z, w.z));
                    hi = new Vector3(Mathf.Max(hi.x, w.x), Mathf.Max(hi.y, w.y), Mathf.Max(hi.z, w.z));
                }
                return new Bounds((lo + hi) * 0.5f, hi - lo);
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
        }
        public override Bounds bounds { get { float r = WorldRadius; return new Bounds(WorldCenter, new Vector3(r, r, r) * 2f); } }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// A new Rigidbody here starts kinematic and without gravity, unlike Unity, where
        /// isKinematic defaults to false and useGravity to true.
        /// </summary>
        public bool isKinematic = true;
        public bool useGravity;
        /// <summary>
        /// WakeUp does nothing in this stub; in Unity it wakes a sleeping rigidbody.
        /// </summary>
        public void WakeUp() { }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
    }

    /// <summary>No particles are drawn: a system is alive for its duration after its object turns on.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool IsAlive() { return Time.time - gameObject.activatedAt < duration; }
    }
}
