// Stand-in for the engine's physics: axis-aligned boxes, rays, rigidbodies that move by their
// velocity and are kept out of solid colliders, trigger and collision messages, and the mouse pick
// behind OnMouseDown. No forces or gravity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An axis-aligned box of this size around its object's position.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 size = Vector3.one;

        internal bool Active { get { return this.enabled && !this.destroyed && !this.gameObject.destroyed; } }
        internal Vector3 Min { get { return this.transform.position - this.size * 0.5f; } }
        internal Vector3 Max { get { return this.transform.position + this.size * 0.5f; } }

        internal bool Contains(Vector3 p)
        {
            Vector3 a = this.Min, b = this.Max;
            return p.x > a.x && p.x < b.x && p.y > a.y && p.y < b.y && p.z > a.z && p.z < b.z;
        }

        internal bool Overlaps(Collider o)
        {
            Vector3 a = this.Min, b = this.Max, c = o.Min, d = o.Max;
            return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
        }

        /// <summary>The point of this box nearest to p.</summary>
        internal Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 a = this.Min, b = this.Max;
            return new Vector3(Mathf.Clamp(p.x, a.x, b.x), Mathf.Clamp(p.y, a.y, b.y), Mathf.Clamp(p.z, a.z, b.z));
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        static readonly Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(origin, direction, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        /// <summary>Every enabled collider on a layer of the mask within the distance, nearest first; one that holds the origin is not hit.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            Vector3 d = direction.normalized;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.Contains(origin)) continue;
                RaycastHit hit;
                if (Cast(c, origin, d, out hit) && hit.distance <= maxDistance) hits.Add(hit);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        static bool Cast(Collider c, Vector3 o, Vector3 d, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            float near = 0, far = float.PositiveInfinity;
            int axis = -1;
            float[] org = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z };
            Vector3 mn = c.Min, mx = c.Max;
            float[] lo = { mn.x, mn.y, mn.z }, hi = { mx.x, mx.y, mx.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-7f)
                {
                    if (org[i] < lo[i] || org[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - org[i]) / dir[i], t2 = (hi[i] - org[i]) / dir[i];
                if (Math.Min(t1, t2) > near) { near = Math.Min(t1, t2); axis = i; }
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (axis < 0 || near > far) return false;
            float[] n = new float[3];
            n[axis] = dir[axis] > 0 ? -1 : 1;
            hit.distance = near;
            hit.point = o + d * near;
            hit.normal = new Vector3(n[0], n[1], n[2]);
            hit.collider = c;
            return true;
        }

        static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (GameObject o in Engine.objects)
                foreach (Collider c in o.GetComponents<Collider>()) if (c.Active) list.Add(c);
            return list;
        }

        /// <summary>
        /// Moves each rigidbody by its velocity, then sends the trigger messages to both objects
        /// and the collision messages to the moving one, then moves each rigidbody back out of
        /// the solid colliders it overlaps.
        /// </summary>
        internal static void Step()
        {
            var bodies = new List<Rigidbody>();
            foreach (GameObject o in Engine.objects) bodies.AddRange(o.GetComponents<Rigidbody>());
            foreach (Rigidbody b in bodies) b.transform.position += b.velocity * Time.fixedDeltaTime;

            List<Collider> colliders = Colliders();
            foreach (var pair in new List<(Collider, Collider)>(touching.Keys))
                if (!pair.Item1.Active || !pair.Item2.Active) touching.Remove(pair);
            foreach (Rigidbody b in bodies)
            {
                Collider mine = b.collider;
                if (mine == null || !mine.Active) continue;
                foreach (Collider other in colliders)
                {
                    if (other.gameObject == b.gameObject) continue;
                    var key = (mine, other);
                    bool trigger = mine.isTrigger || other.isTrigger;
                    bool was = touching.ContainsKey(key);
                    bool now = mine.Overlaps(other);
                    if (now) touching[key] = trigger;
                    else touching.Remove(key);
                    if (trigger && now != was)
                    {
                        string message = now ? "OnTriggerEnter" : "OnTriggerExit";
                        Engine.Broadcast(b.gameObject, message, other);
                        Engine.Broadcast(other.gameObject, message, mine);
                    }
                    else if (!trigger && (now || was))
                    {
                        var contact = new ContactPoint { point = other.ClosestPoint(b.transform.position) };
                        var collision = new Collision { gameObject = other.gameObject, contacts = new[] { contact } };
                        Engine.Broadcast(b.gameObject, now ? "OnCollisionStay" : "OnCollisionExit", collision);
                    }
                }
            }
            foreach (Rigidbody b in bodies)
            {
                Collider mine = b.collider;
                if (mine == null || !mine.Active || mine.isTrigger) continue;
                foreach (Collider other in colliders)
                    if (other.gameObject != b.gameObject && other.Active && !other.isTrigger && mine.Overlaps(other))
                        b.transform.position += Separation(mine, other);
            }
        }

        /// <summary>The shortest move that takes the box out of the other: along the axis of least overlap.</summary>
        static Vector3 Separation(Collider box, Collider other)
        {
            Vector3 a = box.Min, b = box.Max, c = other.Min, d = other.Max;
            float x = Out(a.x, b.x, c.x, d.x), y = Out(a.y, b.y, c.y, d.y), z = Out(a.z, b.z, c.z, d.z);
            if (Math.Abs(x) <= Math.Abs(y) && Math.Abs(x) <= Math.Abs(z)) return new Vector3(x, 0, 0);
            return Math.Abs(y) <= Math.Abs(z) ? new Vector3(0, y, 0) : new Vector3(0, 0, z);
        }

        /// <summary>On one axis, the shorter way out of the other's span: down below its low end or up past its high end.</summary>
        static float Out(float low, float high, float otherLow, float otherHigh)
        {
            return high - otherLow < otherHigh - low ? otherLow - high : otherHigh - low;
        }

        /// <summary>On the frame the left button goes down, OnMouseDown goes to the nearest collider under the mouse.</summary>
        internal static void MouseDown()
        {
            Camera cam = Camera.main;
            if (!Input.GetMouseButtonDown(0) || cam == null) return;
            Vector3 origin = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            RaycastHit[] hits = RaycastAll(origin, cam.transform.forward, float.PositiveInfinity, ~0);
            if (hits.Length > 0) Engine.Broadcast(hits[0].collider.gameObject, "OnMouseDown");
        }
    }
}
