/*
 * A stand-in for the Unity engine: plain 2D physics. Colliders are axis-aligned boxes that scale
 * with their transform (a polygon collider is treated as its box). Each frame, bodies move by
 * their velocity (dynamic ones also fall), pairs with a body among them send trigger or collision
 * messages when they start or stop touching, and dynamic bodies are pushed out of solid colliders.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        internal Vector2 Center { get { return transform.TransformPoint(offset); } }

        internal Vector2 Extent
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Mathf.Abs(size.x * s.x) / 2, Mathf.Abs(size.y * s.y) / 2);
            }
        }

        /// <summary>The body on this object or on the nearest parent that has one.</summary>
        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        /// <summary>Enabled on an active object, and not scaled down to nothing.</summary>
        internal bool Live
        {
            get { return !destroyed && enabled && gameObject.activeInHierarchy && Extent.x > 0 && Extent.y > 0; }
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public class Rigidbody2D : Component
    {
        [SerializeField]
        private RigidbodyType2D type = RigidbodyType2D.Dynamic;

        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        /// <summary>0 stops a dynamic body that hits a solid collider; 1 reflects it fully.</summary>
        public float bounciness;

        public RigidbodyType2D bodyType
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>A force applied over one physics step of 0.02 s.</summary>
        public void AddForce(Vector2 force)
        {
            if (type == RigidbodyType2D.Dynamic)
            {
                velocity = new Vector2(velocity.x + force.x / mass * 0.02f, velocity.y + force.y / mass * 0.02f);
            }
        }

        /// <summary>
        /// Adds torque divided by mass at once, with no step length; Unity scales torque by the
        /// body's inertia and one physics step.
        /// </summary>
        public void AddTorque(float torque)
        {
            if (type == RigidbodyType2D.Dynamic)
            {
                angularVelocity += torque / mass;
            }
        }
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; private set; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// A fixed value here; Unity's Physics2D.gravity is a settable Vector2.
        /// </summary>
        public const float Gravity = -9.81f;
        private const float Touch = 0.001f;
        private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>A live collider containing the point whose object's layer is in the mask.</summary>
        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            foreach (Collider2D c in Live())
            {
                Vector2 center = c.Center;
                Vector2 extent = c.Extent;
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && Mathf.Abs(point.x - center.x) <= extent.x
                    && Mathf.Abs(point.y - center.y) <= extent.y)
                {
                    return c;
                }
            }
            return null;
        }

        private static List<Collider2D> Live()
        {
            List<Collider2D> live = new List<Collider2D>();
            foreach (Component c in Engine.components)
            {
                if (c is Collider2D col && col.Live)
                {
                    live.Add(col);
                }
            }
            return live;
        }

        internal static void Forget()
        {
            contacts.Clear();
        }

        internal static void Simulate(float dt)
        {
            foreach (Component c in Engine.components.ToArray())
            {
                if (c is Rigidbody2D body && !body.destroyed && body.gameObject.activeInHierarchy && body.bodyType != RigidbodyType2D.Static)
                {
                    if (body.bodyType == RigidbodyType2D.Dynamic)
                    {
                        body.velocity.y += Gravity * body.gravityScale * dt;
                    }
                    body.transform.position = body.transform.position + (Vector3)body.velocity * dt;
                    body.transform.Rotate(0, 0, body.angularVelocity * dt);
                }
            }
            List<Collider2D> live = Live();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Rigidbody2D a = live[i].Body;
                    Rigidbody2D b = live[j].Body;
                    if ((a != null || b != null) && a != b && Overlap(live[i], live[j], out _, out _))
                    {
                        now.Add((live[i], live[j]));
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> before = contacts;
            contacts = now;
            foreach ((Collider2D, Collider2D) pair in now)
            {
                if (!before.Contains(pair))
                {
                    Tell(pair.Item1, pair.Item2, true);
                }
            }
            foreach ((Collider2D, Collider2D) pair in before)
            {
                if (!now.Contains(pair))
                {
                    Tell(pair.Item1, pair.Item2, false);
                }
            }
            PushOut(Live());
        }

        private static bool Overlap(Collider2D a, Collider2D b, out float dx, out float dy)
        {
            Vector2 ca = a.Center, cb = b.Center, ea = a.Extent, eb = b.Extent;
            dx = ea.x + eb.x - Mathf.Abs(ca.x - cb.x);
            dy = ea.y + eb.y - Mathf.Abs(ca.y - cb.y);
            return dx >= -Touch && dy >= -Touch;
        }

        private static void Tell(Collider2D a, Collider2D b, bool enter)
        {
            // Solid contacts only get an enter message; this stub sends no OnCollisionExit2D and
            // no Stay messages of either kind, which Unity does send.
            if (a.isTrigger || b.isTrigger)
            {
                string message = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                Send(a, message, b);
                Send(b, message, a);
            }
            else if (enter)
            {
                Send(a, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                Send(b, "OnCollisionEnter2D", new Collision2D(a.gameObject));
            }
        }

        private static void Send(Collider2D to, string message, object argument)
        {
            if (to.destroyed || !to.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in to.gameObject.components.ToArray())
            {
                // Disabled scripts get nothing here, while Unity also sends collision and trigger
                // messages to disabled MonoBehaviours.
                if (c is MonoBehaviour m && m.enabled && !m.destroyed)
                {
                    Engine.Send(m, message, argument);
                }
            }
        }

        private static void PushOut(List<Collider2D> live)
        {
            foreach (Collider2D mine in live)
            {
                Rigidbody2D body = mine.GetComponent<Rigidbody2D>();
                if (mine.isTrigger || body == null || body.bodyType != RigidbodyType2D.Dynamic || !mine.Live)
                {
                    continue;
                }
                foreach (Collider2D other in live)
                {
                    if (other.isTrigger || other.Body == body || !other.Live || !Overlap(mine, other, out float dx, out float dy) || dx <= 0 || dy <= 0)
                    {
                        continue;
                    }
                    Vector3 p = body.transform.position;
                    if (dx < dy)
                    {
                        float side = Mathf.Sign(mine.Center.x - other.Center.x);
                        p.x += side * dx;
                        if (body.velocity.x * side < 0)
                        {
                            body.velocity.x = -body.velocity.x * body.bounciness;
                        }
                    }
                    else
                    {
                        float side = Mathf.Sign(mine.Center.y - other.Center.y);
                        p.y += side * dy;
                        if (body.velocity.y * side < 0)
                        {
                            body.velocity.y = -body.velocity.y * body.bounciness;
                        }
                    }
                    body.transform.position = p;
                }
            }
        }
    }
}
