// Stand-in for the Unity engine (UnityEngine): 2D physics kept to what the scripts use: bodies moved by
// their velocity (gravity on non-kinematic ones) and axis-aligned boxes raising trigger messages (Engine.FixedStep).
using System.Linq;

namespace UnityEngine {
    /// <summary>
    /// Imitates Unity 2D physics: bodies store velocity and a pending MovePosition target,
    /// colliders give boxes, and Raycast keeps the nearest entry into any enabled masked collider's
    /// box.
    /// </summary>
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1;
        public bool isKinematic, simulated = true;
        internal Vector2? target;
        public Vector2 position {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
        public void MovePosition(Vector2 p) => target = p;
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) {
            if (isKinematic) return;
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
        }
    }

    public class Collider2D : Behaviour {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        public virtual Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.zero);
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = Vector2.one;
        /// <summary>
        /// Rotation is ignored here: the box is size times lossyScale around the offset point,
        /// unlike Unity, whose bounds enclose the rotated box.
        /// </summary>
        public override Bounds bounds {
            get {
                var s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(offset), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
            }
        }
    }

    public struct RaycastHit2D {
        public Collider2D collider;
        public Vector2 point, normal;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        // The nearest enabled collider box (of a layer in layerMask) that the ray enters within distance.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1) {
            var hit = new RaycastHit2D { distance = float.PositiveInfinity };
            var d = direction.normalized;
            foreach (var c in Engine.Find(typeof(Collider2D)).Cast<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0)) {
                Bounds b = c.bounds;
                float t0 = 0, t1 = distance; int axis = -1;
                for (int i = 0; i < 2; i++) {
                    float o = i == 0 ? origin.x : origin.y, v = i == 0 ? d.x : d.y, lo = i == 0 ? b.min.x : b.min.y, hi = i == 0 ? b.max.x : b.max.y;
                    if (Mathf.Abs(v) < 1e-9f) { if (o < lo || o > hi) { t0 = float.PositiveInfinity; break; } continue; }
                    float a = (lo - o) / v, e = (hi - o) / v;
                    if (a > e) (a, e) = (e, a);
                    if (a > t0) { t0 = a; axis = i; }
                    t1 = Mathf.Min(t1, e);
                }
                if (t0 > t1 || t0 >= hit.distance) continue;
                hit = new RaycastHit2D { collider = c, distance = t0, point = origin + d * t0,
                    normal = axis == 0 ? new Vector2(-Mathf.Sign(d.x), 0) : axis == 1 ? new Vector2(0, -Mathf.Sign(d.y)) : -d };
            }
            if (hit.collider == null) hit.distance = 0;
            return hit;
        }
    }
}
