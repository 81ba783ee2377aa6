// Stand-in for the Unity engine, not the engine: plain 2D physics. Dynamic bodies take gravity, forces
// (mass 1) and torque, then move; enabled boxes are tested for overlap where one side has a simulated
// body. Triggers get OnTriggerEnter2D when an overlap begins; solid contacts push a dynamic body out,
// take away its velocity into the contact, and send OnCollisionEnter2D once and OnCollisionStay2D every
// frame they touch.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        RigidbodyType2D type;
        internal Vector2 force;
        internal float torque;
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;
        public bool simulated = true;

        /// <summary>A body switched to Static stops.</summary>
        public RigidbodyType2D bodyType
        {
            get => type;
            set { type = value; if (value == RigidbodyType2D.Static) { velocity = Vector2.zero; angularVelocity = 0; } }
        }

        /// <summary>
        /// The force is added to velocity each step as an acceleration, that is with a mass of 1;
        /// Unity divides a force by the body's mass.
        /// </summary>
        public void AddForce(Vector2 f) => force += f;
        public void AddTorque(float t) => torque += t;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>A box of 1x1 scaled by the transform's localScale and turned with it.</summary>
    public class BoxCollider2D : Collider2D { }

    /// <summary>
    /// Carries only the other object; Unity's Collision2D also gives contact points and relative
    /// velocity.
    /// </summary>
    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    static class Physics2D
    {
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        const float Skin = 0.01f;
        static HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step()
        {
            float dt = Time.deltaTime;
            List<GameObject> live = Engine.objects.Where(o => o.activeInHierarchy).ToList();
            foreach (Rigidbody2D body in live.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                if (Moves(body))
                {
                    body.velocity += (gravity * body.gravityScale + body.force) * dt;
                    body.angularVelocity += body.torque * dt * Mathf.Rad2Deg;
                    body.transform.position += (Vector3)(body.velocity * dt);
                    body.transform.rotation.z += body.angularVelocity * dt;
                }
                body.force = Vector2.zero;
                body.torque = 0;
            }

            List<Collider2D> boxes = live.Select(o => o.GetComponent<BoxCollider2D>()).Where(c => c != null && c.enabled).Cast<Collider2D>().ToList();
            var nowTriggers = new HashSet<(Collider2D, Collider2D)>();
            var nowContacts = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Collider2D a = boxes[i], b = boxes[j];
                    Rigidbody2D ra = a.GetComponent<Rigidbody2D>(), rb = b.GetComponent<Rigidbody2D>();
                    if (!(ra != null && ra.simulated) && !(rb != null && rb.simulated)) continue;
                    if (!Overlap(a.transform, b.transform, out Vector2 normal, out float depth)) continue;
                    var pair = (a, b);
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (depth <= 0) continue;
                        nowTriggers.Add(pair);
                        // Only the start of an overlap is sent; Unity also sends OnTriggerStay2D
                        // while the overlap lasts and OnTriggerExit2D when it ends.
                        if (!triggers.Contains(pair)) { Message(a, "OnTriggerEnter2D", b); Message(b, "OnTriggerEnter2D", a); }
                        continue;
                    }
                    bool da = Moves(ra), db = Moves(rb);
                    if (!da && !db) continue;
                    if (depth > 0)
                    {
                        float share = da && db ? depth / 2 : depth;
                        if (da) Push(ra, normal * -1, share);
                        if (db) Push(rb, normal, share);
                    }
                    nowContacts.Add(pair);
                    // No OnCollisionExit2D is sent when a pair stops touching, unlike Unity.
                    if (!contacts.Contains(pair))
                    {
                        Message(a, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        Message(b, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                    Message(a, "OnCollisionStay2D", new Collision2D { gameObject = b.gameObject });
                    Message(b, "OnCollisionStay2D", new Collision2D { gameObject = a.gameObject });
                }
            }
            triggers = nowTriggers;
            contacts = nowContacts;
        }

        static bool Moves(Rigidbody2D body) => body != null && body.simulated && body.bodyType == RigidbodyType2D.Dynamic;

        /// <summary>Moves the body out along away by depth and takes away its velocity against that way.</summary>
        static void Push(Rigidbody2D body, Vector2 away, float depth)
        {
            body.transform.position += (Vector3)(away * depth);
            float into = body.velocity.x * away.x + body.velocity.y * away.y;
            if (into < 0) body.velocity -= away * into;
            // Each push zeroes the body's spin, which Unity's contact solver does not do.
            body.angularVelocity = 0;
        }

        static void Message(Collider2D target, string message, object argument)
        {
            foreach (MonoBehaviour m in target.gameObject.components.OfType<MonoBehaviour>().ToList())
                Engine.Send(m, message, argument);
        }

        /// <summary>Separating axes of two turned boxes; normal points from a to b, depth below zero is a near touch.</summary>
        static bool Overlap(Transform a, Transform b, out Vector2 normal, out float depth)
        {
            normal = Vector2.zero;
            depth = float.MaxValue;
            Vector2 between = (Vector2)b.position - (Vector2)a.position;
            Vector2[] ownA = Axes(a), ownB = Axes(b);
            foreach (Vector2 axis in ownA.Concat(ownB))
            {
                float distance = Dot(between, axis);
                float overlap = Radius(a, ownA, axis) + Radius(b, ownB, axis) - Math.Abs(distance);
                if (overlap < -Skin) return false;
                if (overlap < depth) { depth = overlap; normal = distance < 0 ? axis * -1 : axis; }
            }
            return true;
        }

        static Vector2[] Axes(Transform t)
        {
            float r = t.rotation.z / Mathf.Rad2Deg;
            return new[] { new Vector2((float)Math.Cos(r), (float)Math.Sin(r)), new Vector2(-(float)Math.Sin(r), (float)Math.Cos(r)) };
        }

        static float Radius(Transform t, Vector2[] own, Vector2 axis)
        {
            return Math.Abs(t.localScale.x) / 2 * Math.Abs(Dot(own[0], axis)) + Math.Abs(t.localScale.y) / 2 * Math.Abs(Dot(own[1], axis));
        }

        static float Dot(Vector2 u, Vector2 v) => u.x * v.x + u.y * v.y;
    }
}
