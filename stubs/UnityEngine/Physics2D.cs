// Stand-in for the Unity engine's 2D physics: bodies, circle colliders and their contacts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public float mass = 1f, angularVelocity;
        public Vector2 velocity, centerOfMass;
        internal Vector2 force; // added since the last physics step
        internal float torque;
        public void AddForce(Vector2 force) => this.force += force;
        public void AddTorque(float torque) => this.torque += torque;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public Transform transform { get; internal set; }
    }

    // no global gravity: this is space
    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static bool Simulate(float step)
        {
            foreach (Rigidbody2D body in GameObject.all.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.velocity += body.force / body.mass * step;
                body.angularVelocity += body.torque / body.mass * step * 57.29578f; // degrees, the inertia taken as the mass
                body.transform.position += (Vector3)(body.velocity * step);
                body.transform.Rotate(new Vector3(0f, 0f, body.angularVelocity * step));
                body.force = new Vector2(0f, 0f);
                body.torque = 0f;
            }
            List<CircleCollider2D> colliders = GameObject.all.Select(o => o.GetComponent<CircleCollider2D>()).Where(c => c != null).ToList();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    if (a.transform.root == b.transform.root)
                    {
                        continue;
                    }
                    bool overlap = ((Vector2)(a.transform.position - b.transform.position)).magnitude <= a.radius + b.radius;
                    bool was = touching.Contains((a, b));
                    // Trigger messages go to any overlapping pair, even with no Rigidbody2D on
                    // either side, where Unity needs one; and there is no OnTriggerStay2D.
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (overlap != was)
                        {
                            Send(a, b, overlap ? "OnTriggerEnter2D" : "OnTriggerExit2D", a, b);
                        }
                    }
                    else if (overlap || was)
                    {
                        if (overlap)
                        {
                            PutBack(a, b);
                        }
                        // The first overlapping step sends OnCollisionStay2D, not
                        // OnCollisionEnter2D as in Unity, so Enter is never sent.
                        Send(a, b, overlap ? "OnCollisionStay2D" : "OnCollisionExit2D", new Collision2D { transform = a.transform }, new Collision2D { transform = b.transform });
                    }
                    if (overlap)
                    {
                        touching.Add((a, b));
                    }
                    else
                    {
                        touching.Remove((a, b));
                    }
                }
            }
            return true;
        }

        // each object is told of the other
        static void Send(Collider2D a, Collider2D b, string message, object aside, object bside)
        {
            a.gameObject.SendMessage(message, bside);
            b.gameObject.SendMessage(message, aside);
        }

        // the one with a Rigidbody2D is put back onto the other's surface, its velocity into it removed
        static void PutBack(CircleCollider2D a, CircleCollider2D b)
        {
            if (a.GetComponent<Rigidbody2D>() == null)
            {
                (a, b) = (b, a);
            }
            Rigidbody2D body = a.GetComponent<Rigidbody2D>();
            if (body == null)
            {
                return;
            }
            Vector2 normal = ((Vector2)(a.transform.position - b.transform.position)).normalized;
            body.transform.position = b.transform.position + (Vector3)(normal * (a.radius + b.radius));
            float into = Vector3.Dot(body.velocity, normal);
            if (into < 0f)
            {
                body.velocity -= normal * into;
            }
        }
    }
}
