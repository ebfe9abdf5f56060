// Stand-in for the Unity engine's physics: Rigidbody, a sphere Collider, Collision and Physics, with gravity and a ground at y = 0.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each step moves active rigidbodies, then checks every collider pair by sphere distance and
    /// sends OnCollisionEnter to both sides when a touching pair is new.
    /// </summary>
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;

        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddForce(Vector3 force) { velocity += force / mass * Host.FixedStep; }

        public void AddRelativeForce(Vector3 force) { AddForce(rotation * force); }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 away = transform.position - explosionPosition;
            if (away.magnitude > explosionRadius) return;
            Vector3 push = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
            AddForce(push.normalized * explosionForce * (1f - away.magnitude / explosionRadius));
        }

        internal void Move(float dt)
        {
            if (useGravity) velocity.y -= 9.81f * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
            Vector3 p = transform.position + velocity * dt;
            if (p.y < 0f)
            {
                p.y = 0f;
                if (velocity.y < 0f) velocity.y = 0f;
            }
            transform.position = p;
        }
    }

    /// <summary>
    /// Unity's Collider base class has no radius, but this stub makes every collider a sphere.
    /// </summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static Collider[] Colliders()
        {
            return Host.Active().SelectMany(go => go.components.OfType<Collider>()).ToArray();
        }

        static bool Touch(Collider a, Collider b)
        {
            return Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;
        }

        public static bool CheckSphere(Vector3 position, float radius)
        {
            return Colliders().Any(c => Vector3.Distance(c.transform.position, position) < c.radius + radius);
        }

        internal static void Step(float dt)
        {
            foreach (GameObject go in Host.Active())
                go.GetComponent<Rigidbody>()?.Move(dt);
            Collider[] all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.transform.root == b.transform.root || !Touch(a, b)) continue;
                    if (!a.gameObject.rigidbody && !b.gameObject.rigidbody) continue;
                    now.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    // Only the enter message is sent, while Unity also sends OnCollisionStay
                    // during contact and OnCollisionExit when it ends.
                    Host.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                    Host.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                }
            contacts.Clear();
            contacts.UnionWith(now);
        }
    }
}
