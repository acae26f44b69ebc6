// Stand-in for Unity's 2D physics: bodies under gravity and forces, box and circle colliders,
// OverlapPoint, and trigger and collision enter/exit messages between a moving (non-kinematic)
// body and other colliders. Bodies pass through each other: there is no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class PhysicsMaterial2D : Object
    {
        public float friction = 0.4f;
        public float bounciness;
    }

    /// <summary>
    /// In this stub it carries no data, unlike Unity's Collision2D, which reports the colliders,
    /// bodies and contact points.
    /// </summary>
    public class Collision2D
    {
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;

        internal Vector2 Center
        {
            get { return transform.position; }
        }

        internal abstract bool Contains(Vector2 point);

        internal abstract bool Overlaps(Collider2D other);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        /// <summary>
        /// These extents ignore the transform's rotation, so boxes stay axis-aligned in this stub;
        /// Unity's box collider turns with its transform.
        /// </summary>
        internal Vector2 Extents
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y)) / 2f;
            }
        }

        internal Vector2 Closest(Vector2 point)
        {
            Vector2 min = Center - Extents, max = Center + Extents;
            return new Vector2(Mathf.Clamp(point.x, min.x, max.x), Mathf.Clamp(point.y, min.y, max.y));
        }

        internal override bool Contains(Vector2 point)
        {
            return (Closest(point) - point).magnitude == 0f;
        }

        internal override bool Overlaps(Collider2D other)
        {
            if (other is BoxCollider2D box)
            {
                return Math.Abs(Center.x - box.Center.x) <= Extents.x + box.Extents.x
                    && Math.Abs(Center.y - box.Center.y) <= Extents.y + box.Extents.y;
            }

            return other.Overlaps(this);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        private float Radius
        {
            get { return radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y)); }
        }

        internal override bool Contains(Vector2 point)
        {
            return (point - Center).magnitude <= Radius;
        }

        internal override bool Overlaps(Collider2D other)
        {
            if (other is BoxCollider2D box)
            {
                return Contains(box.Closest(Center));
            }

            var circle = (CircleCollider2D)other;
            return (circle.Center - Center).magnitude <= Radius + circle.Radius;
        }
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool isKinematic;
        public Vector2 velocity;
        public float angularVelocity;

        private Vector2 _force;
        private float _torque;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void AddForce(Vector2 force)
        {
            _force += force;
        }

        public void AddTorque(float torque)
        {
            _torque += torque;
        }

        /// <summary>
        /// Forces act for one step, as a force does in Unity's physics step.
        /// </summary>
        internal void Step(float deltaTime)
        {
            velocity += (Physics2D.gravity * gravityScale + _force / mass) * deltaTime;
            // This stub divides torque by mass and applies no drag, while Unity divides by the
            // body's rotational inertia and applies angular drag, 0.05 by default.
            angularVelocity += _torque / mass * deltaTime;
            _force = Vector2.zero;
            _torque = 0f;
            transform.position += (Vector3)(velocity * deltaTime);
            transform.rotation = transform.rotation * Quaternion.Euler(new Vector3(0f, 0f, angularVelocity * deltaTime));
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        internal static HashSet<(Collider2D, Collider2D)> Contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// The collider under the point on the masked layers; where several are, the lowest z.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            return Colliders()
                .Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Contains(point))
                .OrderBy(c => c.transform.position.z)
                .FirstOrDefault();
        }

        private static Collider2D[] Colliders()
        {
            return PlayerLoop.Components().OfType<Collider2D>().Where(c => c.enabled).ToArray();
        }

        internal static void Simulate(float deltaTime)
        {
            Collider2D[] colliders = Colliders();
            var contacts = new HashSet<(Collider2D, Collider2D)>();

            foreach (Rigidbody2D body in PlayerLoop.Components().OfType<Rigidbody2D>().Where(b => !b.isKinematic).ToArray())
            {
                body.Step(deltaTime);
                foreach (Collider2D own in colliders.Where(c => c.gameObject == body.gameObject))
                {
                    foreach (Collider2D other in colliders.Where(c => c.gameObject != body.gameObject && own.Overlaps(c)))
                    {
                        contacts.Add((own, other));
                    }
                }
            }

            foreach ((Collider2D, Collider2D) pair in contacts.Except(Contacts))
            {
                Send(pair, "Enter");
            }

            // Contacts that end because a collider is gone or a body stopped moving end silently.
            foreach ((Collider2D own, Collider2D other) pair in Contacts.Except(contacts))
            {
                // Unity, by contrast, sends exit callbacks when a collider is disabled, as long as
                // Physics2D.callbacksOnDisable is on, which is its default.
                Rigidbody2D body = pair.own.GetComponent<Rigidbody2D>();
                if (colliders.Contains(pair.own) && colliders.Contains(pair.other) && body != null && !body.isKinematic)
                {
                    Send(pair, "Exit");
                }
            }

            Contacts = contacts;
        }

        private static void Send((Collider2D own, Collider2D other) pair, string phase)
        {
            bool trigger = pair.own.isTrigger || pair.other.isTrigger;
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            pair.own.SendMessage(message, trigger ? pair.other : new Collision2D());
            pair.other.SendMessage(message, trigger ? pair.own : new Collision2D());
        }
    }
}
