// Stand-in for the Unity engine (not the engine, not a renderer): cameras that project points and rays,
// box colliders, rays against them, and rigidbodies that move by their velocity and report overlaps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        /// <summary>Host-side: a 2D camera shows orthographicSize units above and below its centre.</summary>
        public bool orthographic;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
        }

        // Half the view's width and height at one unit of depth (perspective) or in all (orthographic).
        Vector2 half
        {
            get
            {
                float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
                return new Vector2(h * Screen.width / Screen.height, h);
            }
        }

        Vector3 Local(Vector3 screen)
        {
            return new Vector3((screen.x / Screen.width * 2 - 1) * half.x, (screen.y / Screen.height * 2 - 1) * half.y, 0);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 l = Local(position);
            Vector3 local = orthographic ? new Vector3(l.x, l.y, position.z) : new Vector3(l.x, l.y, 1) * position.z;
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float depth = orthographic ? 1 : l.z;
            return new Vector3((l.x / depth / half.x + 1) / 2 * Screen.width, (l.y / depth / half.y + 1) / 2 * Screen.height, l.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 l = Local(position);
            if (orthographic) return new Ray(transform.position + transform.rotation * l, transform.forward);
            return new Ray(transform.position, transform.rotation * new Vector3(l.x, l.y, 1));
        }
    }

    /// <summary>A box: the unit cube around its object, sized by the object's scale.</summary>
    public class Collider : Component
    {
        internal Rigidbody attachedRigidbody
        {
            get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r) return r; } return null; }
        }

        /// <summary>Distance along the ray to the box, or -1.</summary>
        internal float Cast(Ray ray)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f) { if (Math.Abs(os[i]) > 0.5f) return -1; continue; }
                float t1 = (-0.5f - os[i]) / ds[i], t2 = (0.5f - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            // A ray that starts inside a box hits it at distance 0, unlike Unity, where a raycast
            // does not detect colliders that contain its origin.
            return near <= far && far >= 0 ? Math.Max(near, 0) : -1;
        }

        internal Bounds worldBounds
        {
            get
            {
                Vector3 min = Vector3.one * float.PositiveInfinity, max = -min;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 p = transform.TransformPoint(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f));
                    min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                    max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                }
                return new Bounds((min + max) / 2, max - min);
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                float d = c.Cast(ray);
                if (d >= 0 && d <= best)
                {
                    best = d;
                    hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d), distance = d };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>Moves the bodies that are not kinematic, then sends OnCollisionEnter and OnCollisionExit
        /// for pairs of boxes that begin or stop overlapping, where one of them has such a body.</summary>
        internal static void Step(float deltaTime, HashSet<(Collider, Collider)> touching)
        {
            Collider[] colliders = Object.FindObjectsOfType<Collider>();
            foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>())
                if (!r.isKinematic) r.transform.position += r.velocity * deltaTime;
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    // Overlap compares world axis-aligned bounds, so rotated boxes can touch here
                    // where Unity's exact shapes would not, and OnCollisionStay is never sent.
                    if (ra == rb || !((ra && !ra.isKinematic) || (rb && !rb.isKinematic)) || !Overlap(a.worldBounds, b.worldBounds)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) Send("OnCollisionEnter", a, b);
                }
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray())
                if (pair.Item1 && pair.Item2) Send("OnCollisionExit", pair.Item1, pair.Item2);
            touching.Clear();
            touching.UnionWith(now);
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 d = a.center - b.center, s = (a.size + b.size) / 2;
            return Math.Abs(d.x) <= s.x && Math.Abs(d.y) <= s.y && Math.Abs(d.z) <= s.z;
        }

        static void Send(string message, Collider a, Collider b)
        {
            // The contact point is the midpoint of the two objects' positions, not a point on
            // their surfaces as in Unity.
            Vector3 point = (a.transform.position + b.transform.position) / 2;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                var collision = new Collision { collider = other, contacts = new[] { new ContactPoint { point = point } } };
                self.gameObject.SendMessage(message, collision, SendMessageOptions.DontRequireReceiver);
                Rigidbody r = self.attachedRigidbody;
                if (r && r.gameObject != self.gameObject) r.gameObject.SendMessage(message, collision, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
