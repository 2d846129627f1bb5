// A stand-in for the Unity engine, not the engine: plain physics of axis-aligned boxes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public float mass = 1;

        /// <summary>
        /// Force mode scales by Time.deltaTime here; Unity applies it over the fixed time step.
        /// </summary>
        public void AddForce(float x, float y, float z, ForceMode mode) =>
            velocity += new Vector3(x, y, z) * ((mode == ForceMode.Impulse ? 1 : Time.deltaTime) / mass);
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;

        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = new Vector3(1, 1, 1);

        public override Bounds bounds => new Bounds(transform.position + center, size);
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 extents => size * 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
    }

    public static class Physics
    {
        const float Gravity = 9.81f, Skin = 1e-4f;
        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        /// <summary>Hits the box of an active collider within maxDistance that does not hold the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) =>
            Colliders().Any(c => Hits(c.bounds, origin, direction, maxDistance));

        static List<Collider> Colliders() =>
            Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();

        static float[] Axes(Vector3 v) => new[] { v.x, v.y, v.z };

        static bool Hits(Bounds box, Vector3 origin, Vector3 direction, float maxDistance)
        {
            float[] o = Axes(origin), d = Axes(direction), lo = Axes(box.center - box.extents), hi = Axes(box.center + box.extents);
            if (Enumerable.Range(0, 3).All(i => lo[i] <= o[i] && o[i] <= hi[i])) return false;
            float near = 0, far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
            }
            return near <= far;
        }

        /// <summary>How far the boxes overlap along each axis; negative where they are apart.</summary>
        static float[] Overlap(Bounds a, Bounds b)
        {
            float[] ac = Axes(a.center), ae = Axes(a.extents), bc = Axes(b.center), be = Axes(b.extents);
            return Enumerable.Range(0, 3).Select(i => ae[i] + be[i] - System.Math.Abs(ac[i] - bc[i])).ToArray();
        }

        static bool HasBody(Collider c) => c.GetComponent<Rigidbody>() != null;

        internal static void Step()
        {
            float dt = Time.deltaTime;
            var colliders = Colliders();
            foreach (var body in Engine.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null).ToList())
            {
                if (body.useGravity) body.velocity += Vector3.up * (-Gravity * dt);
                body.transform.position += body.velocity * dt;
                // Bodies are pushed out only of solids without a Rigidbody; Unity also resolves
                // contacts between two bodies.
                foreach (var own in body.gameObject.components.OfType<Collider>().Where(c => !c.isTrigger))
                    foreach (var solid in colliders.Where(c => !c.isTrigger && !HasBody(c)))
                        PushOut(body, own.bounds, solid.bounds);
            }

            var now = new HashSet<(Collider, Collider)>();
            var messages = new List<(GameObject, string, object)>();
            for (int i = 0; i < colliders.Count; i++)
                foreach (var b in colliders.Skip(i + 1))
                {
                    var a = colliders[i];
                    if (a.gameObject == b.gameObject || !HasBody(a) && !HasBody(b) || Overlap(a.bounds, b.bounds).Any(d => d < -Skin)) continue;
                    now.Add((a, b));
                    bool first = !contacts.Contains((a, b));
                    // Only enter and stay for triggers, and only enter for solids; Unity also
                    // sends OnTriggerExit, OnCollisionStay and OnCollisionExit.
                    var names = a.isTrigger || b.isTrigger
                        ? (first ? new[] { "OnTriggerEnter", "OnTriggerStay" } : new[] { "OnTriggerStay" })
                        : (first ? new[] { "OnCollisionEnter" } : new string[0]);
                    foreach (var name in names)
                    {
                        bool trigger = name != "OnCollisionEnter";
                        messages.Add((a.gameObject, name, trigger ? b : new Collision { gameObject = b.gameObject, collider = b }));
                        messages.Add((b.gameObject, name, trigger ? a : new Collision { gameObject = a.gameObject, collider = a }));
                    }
                }
            contacts = now;
            foreach (var (target, name, argument) in messages) Engine.SendAll(target, name, argument);
        }

        /// <summary>Moves the body out of a solid along the axis of least overlap and stops it on that axis.</summary>
        static void PushOut(Rigidbody body, Bounds own, Bounds solid)
        {
            var depth = Overlap(own, solid);
            if (depth.Any(d => d <= 0)) return;
            int axis = System.Array.IndexOf(depth, depth.Min());
            float[] position = Axes(body.transform.position), velocity = Axes(body.velocity);
            position[axis] += Axes(own.center)[axis] < Axes(solid.center)[axis] ? -depth[axis] : depth[axis];
            velocity[axis] = 0;
            body.transform.position = new Vector3(position[0], position[1], position[2]);
            body.velocity = new Vector3(velocity[0], velocity[1], velocity[2]);
        }
    }
}
