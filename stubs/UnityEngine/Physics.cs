// Stand-in for the Unity engine: plain physics from the scene's own values. Bodies fall and move by
// their velocity, solid boxes push bodies out, and triggers and contacts are sent as messages.
using System;
using System.Collections.Generic;

namespace UnityEngine {

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    /// <summary>
    /// Only None exists and Step never reads the constraints field, so no axis can be frozen as it
    /// can in Unity.
    /// </summary>
    public enum RigidbodyConstraints { None }

    public class Rigidbody : Component {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1.0f;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
            float scale = mode == ForceMode.Force ? Time.deltaTime / mass : mode == ForceMode.Acceleration ? Time.deltaTime
                : mode == ForceMode.Impulse ? 1.0f / mass : 1.0f;
            velocity += force * scale;
        }
    }

    /// <summary>
    /// Bounds are axis-aligned boxes around the transform's position.
    /// </summary>
    public class Collider : Behaviour {
        public bool isTrigger;
        public Vector3 center;

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        internal virtual Vector3 half { get { return Vector3.zero; } }
        internal Vector3 min { get { return transform.position + center - half; } }
        internal Vector3 max { get { return transform.position + center + half; } }
    }

    public class BoxCollider : Collider {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 half { get { return size * 0.5f; } }
    }

    public class CapsuleCollider : Collider {
        public float radius = 0.5f;
        public float height = 2.0f;

        /// <summary>
        /// A capsule is treated as a box of its radius and half its height, and neither collider
        /// turns with the transform's rotation, unlike Unity's capsule and box shapes.
        /// </summary>
        internal override Vector3 half { get { return new Vector3(radius, height * 0.5f, radius); } }
    }

    public class Collision {
        public GameObject gameObject;
    }

    public struct Ray {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics {
        internal static HashSet<(Collider, Collider)> pairs = new HashSet<(Collider, Collider)>();

        static List<T> Live<T>() {
            var found = new List<T>();
            foreach (GameObject go in Engine.objects) {
                foreach (Component c in go.components) {
                    if (c is T t && go.activeInHierarchy && (c as Collider)?.enabled != false) {
                        found.Add(t);
                    }
                }
            }
            return found;
        }

        static bool Live(Collider c) {
            return c.enabled && c.gameObject.activeInHierarchy;
        }

        static bool Dynamic(Collider c) {
            Rigidbody body = c.attachedRigidbody;
            return body != null && !body.isKinematic;
        }

        static bool Under(Transform t, Transform p) {
            for (; t != null; t = t.parent) {
                if (t == p) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The depth of the overlap along its least axis; zero or less when the boxes are apart.
        /// </summary>
        static float Overlap(Collider a, Collider b, out int axis) {
            float least = float.MaxValue;
            axis = 0;
            Vector3 aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max;
            for (int i = 0; i < 3; i++) {
                float depth = Math.Min(aMax[i], bMax[i]) - Math.Max(aMin[i], bMin[i]);
                if (depth < least) {
                    least = depth;
                    axis = i;
                }
            }
            return least;
        }

        internal static void Step() {
            foreach (Rigidbody body in Live<Rigidbody>()) {
                if (!body.isKinematic) {
                    if (body.useGravity) {
                        body.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
                    }
                    body.transform.position += body.velocity * Time.deltaTime;
                }
            }

            List<Collider> cols = Live<Collider>();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++) {
                for (int j = i + 1; j < cols.Count; j++) {
                    Collider a = cols[i], b = cols[j];
                    if (Under(a.transform, b.transform) || Under(b.transform, a.transform) || Overlap(a, b, out _) <= 0) {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger ? a.attachedRigidbody != null || b.attachedRigidbody != null : Dynamic(a) || Dynamic(b)) {
                        touching.Add((a, b));
                    }
                }
            }
            var old = pairs;
            pairs = touching;
            foreach (var (a, b) in touching) {
                if (!old.Contains((a, b))) {
                    Send(a, b, "OnTriggerEnter");
                }
            }
            foreach (var (a, b) in old) {
                if (!touching.Contains((a, b)) && (a.isTrigger || b.isTrigger)) {
                    Send(a, b, "OnTriggerExit");
                }
            }
            foreach (var (a, b) in touching) {
                if (!a.isTrigger && !b.isTrigger && Live(a) && Live(b)) {
                    if (Dynamic(a)) {
                        PushOut(a, b);
                    } else if (Dynamic(b)) {
                        PushOut(b, a);
                    }
                }
            }
        }

        /// <summary>
        /// Solid contacts only ever get OnCollisionEnter; Unity also sends OnCollisionStay and
        /// OnCollisionExit, and OnTriggerStay for triggers, none of which this stub sends.
        /// </summary>
        static void Send(Collider a, Collider b, string trigger) {
            bool isTrigger = a.isTrigger || b.isTrigger;
            if (Live(a) && Live(b)) {
                a.gameObject.SendMessage(isTrigger ? trigger : "OnCollisionEnter", isTrigger ? b : new Collision { gameObject = b.gameObject });
            }
            if (Live(a) && Live(b)) {
                b.gameObject.SendMessage(isTrigger ? trigger : "OnCollisionEnter", isTrigger ? a : new Collision { gameObject = a.gameObject });
            }
        }

        /// <summary>
        /// Moves the body out along the axis of least overlap; it loses its velocity into the other.
        /// </summary>
        static void PushOut(Collider a, Collider b) {
            float depth = Overlap(a, b, out int axis);
            if (depth <= 0) {
                return;
            }
            Rigidbody body = a.attachedRigidbody;
            float sign = a.min[axis] + a.max[axis] < b.min[axis] + b.max[axis] ? -1 : 1;
            Vector3 move = Vector3.zero;
            move[axis] = sign * depth;
            body.transform.position += move;
            Vector3 v = body.velocity;
            if (v[axis] * sign < 0) {
                v[axis] = 0;
                body.velocity = v;
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) {
            return Raycast(new Ray(origin, direction), out RaycastHit hit, maxDistance, layerMask);
        }

        /// <summary>
        /// The nearest collider on the mask's layers along the ray, leaving out one the ray starts in.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1) {
            hitInfo = new RaycastHit();
            Vector3 o = ray.origin, d = ray.direction / ray.direction.magnitude;
            foreach (Collider c in Live<Collider>()) {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) {
                    continue;
                }
                Vector3 min = c.min, max = c.max;
                float enter = 0, exit = float.MaxValue;
                bool inside = true;
                for (int i = 0; i < 3; i++) {
                    inside &= o[i] > min[i] && o[i] < max[i];
                    if (MathF.Abs(d[i]) < 1e-6f) {
                        exit = o[i] < min[i] || o[i] > max[i] ? -1 : exit;
                    } else {
                        float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                        enter = Math.Max(enter, Math.Min(t1, t2));
                        exit = Math.Min(exit, Math.Max(t1, t2));
                    }
                }
                if (!inside && enter <= exit && enter <= maxDistance) {
                    maxDistance = enter;
                    hitInfo = new RaycastHit { point = o + d * enter, collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) {
            return Live<Collider>().FindAll(c => {
                Vector3 near = position, min = c.min, max = c.max;
                for (int i = 0; i < 3; i++) {
                    near[i] = Math.Clamp(near[i], min[i], max[i]);
                }
                return Vector3.Distance(near, position) <= radius;
            }).ToArray();
        }
    }
}
