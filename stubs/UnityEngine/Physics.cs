// Stand-in for Unity: plain physics. Sphere, capsule (a sphere of its radius) and axis-aligned box
// colliders, ray casts with layer masks, the mouse events seen from the main camera, and trigger
// events between a rigidbody and a trigger.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        /// <summary>
        /// This always gives the hit collider's own transform. Unity's RaycastHit.transform gives
        /// the attached rigidbody's transform when the collider has one.
        /// </summary>
        public Transform transform => collider?.transform;
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }

        internal bool Live => !IsDead && enabled && gameObject.activeInHierarchy;
        internal Vector3 WorldCenter => transform.TransformPoint(center);
        internal abstract bool Intersect(Ray ray, out float distance);
        /// <summary>The point of this collider nearest to p.</summary>
        internal abstract Vector3 Closest(Vector3 p);
        internal abstract float Radius { get; }

        internal override void CopyTo(Component copy, Func<object, object> remap)
        {
            var c = (Collider)copy; c.enabled = enabled; c.isTrigger = isTrigger; c.center = center;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Radius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }

        internal override bool Intersect(Ray ray, out float distance)
        {
            Vector3 oc = ray.origin - WorldCenter;
            float r = Radius, b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r;
            float disc = b * b - c;
            distance = -b - (float)Math.Sqrt(Math.Max(disc, 0));
            return disc >= 0 && c > 0 && distance >= 0;
        }

        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 c = WorldCenter, d = p - c;
            return d.magnitude <= Radius ? p : c + d.normalized * Radius;
        }

        internal override void CopyTo(Component copy, Func<object, object> remap)
        {
            base.CopyTo(copy, remap); ((SphereCollider)copy).radius = radius;
        }
    }

    public class CapsuleCollider : SphereCollider { }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        Vector3 Half
        {
            get { Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); }
        }

        internal override float Radius => 0;

        internal override bool Intersect(Ray ray, out float distance)
        {
            Vector3 c = WorldCenter, h = Half;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            bool Slab(float o, float d, float e)
            {
                if (Math.Abs(d) < 1e-9f) return Math.Abs(o) <= e;
                float t1 = (-e - o) / d, t2 = (e - o) / d;
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
                return true;
            }
            bool crosses = Slab(ray.origin.x - c.x, ray.direction.x, h.x) && Slab(ray.origin.y - c.y, ray.direction.y, h.y) &&
                           Slab(ray.origin.z - c.z, ray.direction.z, h.z);
            distance = tmin;
            return crosses && tmax >= tmin && tmin >= 0;
        }

        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 c = WorldCenter, h = Half;
            return new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
        }

        internal override void CopyTo(Component copy, Func<object, object> remap)
        {
            base.CopyTo(copy, remap); ((BoxCollider)copy).size = size;
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 2;
        public const int DefaultRaycastLayers = ~(1 << IgnoreRaycastLayer);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = Cast(ray, maxDistance, layerMask);
            hitInfo = hits.Count > 0 ? hits[0] : default;
            return hits.Count > 0;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);

        /// <summary>Every hit along the ray, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Ray ray) => Cast(ray, Mathf.Infinity, DefaultRaycastLayers).ToArray();

        static List<RaycastHit> Cast(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in World.Current.colliders)
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Intersect(ray, out float d) && d <= maxDistance && c.Live)
                    hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a is BoxCollider && b is BoxCollider)
            {
                Vector3 p = a.Closest(b.WorldCenter), q = b.Closest(p);
                return (a.Closest(q) - q).sqrMagnitude < 1e-8f;
            }
            if (a is BoxCollider) (a, b) = (b, a);
            Vector3 center = a.WorldCenter;
            return (b.Closest(center) - center).magnitude < a.Radius;
        }

        internal sealed class State
        {
            GameObject hovered;
            HashSet<(Collider, Collider)> pairs = new HashSet<(Collider, Collider)>();

            internal void Reset() { hovered = null; pairs.Clear(); }

            /// <summary>The first hit under the mouse from Camera.main gets enter, over and exit.</summary>
            internal void RunMouseEvents(World w)
            {
                Camera cam = Camera.main;
                GameObject now = null;
                if (cam != null && Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
                    now = hit.collider.gameObject;
                if (hovered != now)
                {
                    if (hovered) w.SendMessage(hovered, "OnMouseExit", null, false, false);
                    hovered = now;
                    if (now) w.SendMessage(now, "OnMouseEnter", null, false, false);
                }
                if (now) w.SendMessage(now, "OnMouseOver", null, false, false);
            }

            /// <summary>Pairs that overlap, where one side has a rigidbody and one is a trigger.</summary>
            internal void RunTriggers(World w)
            {
                var triggers = w.colliders.FindAll(c => c.isTrigger && c.Live);
                var bodies = new List<(Collider, Rigidbody)>();
                foreach (Rigidbody r in w.rigidbodies)
                    if (!r.IsDead && r.gameObject.activeInHierarchy)
                        foreach (Collider c in r.gameObject.GetComponents<Collider>()) if (c.Live) bodies.Add((c, r));
                var now = new HashSet<(Collider, Collider)>();
                foreach (var (body, rb) in bodies)
                {
                    foreach (Collider other in body.isTrigger ? w.colliders.FindAll(c => c.Live) : triggers)
                    {
                        if (other == body || other.attachedRigidbody == rb || !Overlap(body, other)) continue;
                        now.Add(body.instanceId < other.instanceId ? (body, other) : (other, body));
                    }
                }
                foreach (var p in now) Send(w, p, pairs.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
                foreach (var p in pairs)
                    if (!now.Contains(p) && p.Item1.Live && p.Item2.Live) Send(w, p, "OnTriggerExit");
                pairs = now;
            }

            static void Send(World w, (Collider a, Collider b) p, string message)
            {
                if (p.a.Live) w.SendMessage(p.a.gameObject, message, p.b, true, false);
                if (p.b.Live) w.SendMessage(p.b.gameObject, message, p.a, true, false);
            }
        }
    }
}
