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
}
