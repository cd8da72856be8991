// Part of the plain stand-in for the Unity engine: box colliders, raycasts, trigger messages and rigidbodies.
// There is no physics package: no gravity and no contacts, only what the game's scripts ask of it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        // The world axis-aligned box around the collider's eight corners.
        public override Bounds bounds
        {
            get
            {
                var box = new Bounds(transform.TransformPoint(center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                    box.Encapsulate(transform.TransformPoint(center + Vector3.Scale(corner, size)));
                }
                return box;
            }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }

        public float distance { get; internal set; }

        public Collider collider { get; internal set; }
    }

    public struct LayerMask
    {
        public int value { get; set; }

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        public bool isKinematic;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Only Impulse differs from Force here: Acceleration and VelocityChange are also
            // divided by mass and scaled by deltaTime, while Unity ignores mass for both and
            // deltaTime for VelocityChange.
            velocity += mode == ForceMode.Impulse ? force / mass : force / mass * Time.deltaTime;
        }

        // A push away from the point, falling off to nothing at the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            float falloff = 1f - away.magnitude / explosionRadius;
            if (falloff > 0f)
            {
                AddForce(away.normalized * explosionForce * falloff, ForceMode.Force);
            }
        }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        // Every enabled collider of an active object on a layer of the mask, nearest first; a collider that
        // holds the ray's origin is not hit.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Engine.Live<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                // The test is against the world axis-aligned bounds, so a rotated BoxCollider is
                // hit over a larger box than in Unity, which uses the collider's exact shape.
                Bounds b = c.bounds;
                if (!b.Contains(ray.origin) && b.IntersectRay(ray, out float distance) && distance <= maxDistance)
                {
                    hits.Add(new RaycastHit { point = ray.GetPoint(distance), distance = distance, collider = c });
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        // The physics step: bodies move, then trigger messages for overlapping pairs where one is a trigger.
        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody body in Engine.Live<Rigidbody>())
            {
                if (!body.isKinematic)
                {
                    body.velocity *= Mathf.Clamp01(1f - body.drag * deltaTime);
                    body.transform.position += body.velocity * deltaTime;
                }
            }
            List<Collider> colliders = Engine.Live<Collider>().FindAll(c => c.enabled);
            Bounds[] bounds = colliders.ConvertAll(c => c.bounds).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Unity sends trigger messages only when one of the two colliders has a
                    // Rigidbody and tests exact shapes, while here any overlap of bounds between a
                    // trigger and another collider counts.
                    if ((a.isTrigger || b.isTrigger) && bounds[i].Intersects(bounds[j]) && !SameBody(a.transform, b.transform))
                    {
                        now.Add((a, b));
                        string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                        Engine.SendMessage(a.gameObject, message, b);
                        Engine.SendMessage(b.gameObject, message, a);
                    }
                }
            }
            foreach (var pair in touching)
            {
                if (!now.Contains(pair) && colliders.Contains(pair.Item1) && colliders.Contains(pair.Item2))
                {
                    Engine.SendMessage(pair.Item1.gameObject, "OnTriggerExit", pair.Item2);
                    Engine.SendMessage(pair.Item2.gameObject, "OnTriggerExit", pair.Item1);
                }
            }
            touching = now;
        }

        // Colliders of one object and its own children make one body and do not trigger each other.
        static bool SameBody(Transform a, Transform b)
        {
            for (Transform t = a; t != null; t = t.parent)
            {
                if (t == b)
                {
                    return true;
                }
            }
            for (Transform t = b; t != null; t = t.parent)
            {
                if (t == a)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
