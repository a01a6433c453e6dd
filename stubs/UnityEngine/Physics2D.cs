// Stand-in for the game engine's 2D physics: plain bodies (velocity, forces, no gravity, no solver),
// box and edge colliders, line and circle casts answered from their geometry, layers, and the
// collision data the host passes with SendMessage("OnCollisionEnter2D", ...).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f, angularDrag = 0.05f;
        public bool isKinematic;
        /// <summary>A force changes the velocity by force / mass over one fixed step.</summary>
        public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }
    }

    public class ConstantForce2D : Behaviour
    {
        public Vector2 force;
    }

    public class PhysicsMaterial2D : Object
    {
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;
        /// <summary>The outline in world space, and whether it encloses an area.</summary>
        internal abstract Vector2[] WorldPoints(out bool closed);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2[] WorldPoints(out bool closed)
        {
            closed = true;
            Vector2 h = size / 2;
            return new Vector2[]
            {
                transform.TransformPoint(offset + new Vector2(-h.x, -h.y)), transform.TransformPoint(offset + new Vector2(h.x, -h.y)),
                transform.TransformPoint(offset + new Vector2(h.x, h.y)), transform.TransformPoint(offset + new Vector2(-h.x, h.y)),
            };
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
        internal override Vector2[] WorldPoints(out bool closed)
        {
            closed = false;
            return Array.ConvertAll(points, p => (Vector2)transform.TransformPoint(offset + p));
        }
    }

    public class AreaEffector2D : Behaviour
    {
    }

    public class HingeJoint2D : Behaviour
    {
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
        public ContactPoint2D(Vector2 point) { this.point = point; }
    }

    /// <summary>What the host passes to OnCollisionEnter2D: the other object and the contact points.</summary>
    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
        public Collision2D(GameObject other, params Vector2[] points)
        {
            gameObject = other;
            contacts = Array.ConvertAll(points, p => new ContactPoint2D(p));
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider; }
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Bounds" };
        public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName); }
        public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] : ""; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// With no mask given, every layer is searched, Ignore Raycast included, whereas Unity's
        /// default mask for 2D casts leaves that layer out.
        /// </summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -1)
        {
            return Cast(start, end, 0f, layerMask);
        }

        /// <summary>A circle swept from origin along direction for distance: it hits a collider whose
        /// outline comes within radius of the swept path, or that encloses its start.</summary>
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask = -1)
        {
            // The hit's distance is measured from the origin to the nearest point on the
            // collider's outline, not, as in Unity, as how far the circle travelled before it
            // touched; the two agree only when the radius is zero.
            return Cast(origin, origin + direction.normalized * distance, radius, layerMask);
        }

        static RaycastHit2D Cast(Vector2 from, Vector2 to, float radius, int layerMask)
        {
            RaycastHit2D best = new RaycastHit2D { distance = float.MaxValue };
            foreach (GameObject go in Engine.Live())
            {
                if ((layerMask & (1 << go.layer)) == 0) continue;
                foreach (Collider2D col in go.GetComponents<Collider2D>())
                {
                    if (!col.enabled) continue;
                    Vector2[] p = col.WorldPoints(out bool closed);
                    if (closed && Inside(from, p)) return new RaycastHit2D { collider = col, point = from };
                    for (int i = 0; i + 1 < p.Length || (closed && i < p.Length); i++)
                    {
                        Vector2 a = p[i], b = p[(i + 1) % p.Length];
                        Vector2 near = ClosestOnSegment(a, b, from, to, out float gap);
                        float along = Vector2.Distance(from, near);
                        if (gap <= radius && along < best.distance) best = new RaycastHit2D { collider = col, point = near, distance = along };
                    }
                }
            }
            if (!best.collider) best.distance = 0;
            return best;
        }

        /// <summary>The point of segment ab nearest to segment pq, and the gap between the two segments.</summary>
        static Vector2 ClosestOnSegment(Vector2 a, Vector2 b, Vector2 p, Vector2 q, out float gap)
        {
            Vector2 r = b - a, s = q - p;
            float cross = r.x * s.y - r.y * s.x;
            if (Math.Abs(cross) > 1e-9f)
            {
                float t = ((p.x - a.x) * s.y - (p.y - a.y) * s.x) / cross, u = ((p.x - a.x) * r.y - (p.y - a.y) * r.x) / cross;
                if (t >= 0 && t <= 1 && u >= 0 && u <= 1) { gap = 0; return a + r * t; }
            }
            Vector2[] onAb = { a, b, Project(p, a, b), Project(q, a, b) };
            Vector2[] onPq = { Project(a, p, q), Project(b, p, q), p, q };
            gap = float.MaxValue;
            Vector2 best = a;
            for (int i = 0; i < 4; i++)
            {
                float d = Vector2.Distance(onAb[i], onPq[i]);
                if (d < gap) { gap = d; best = onAb[i]; }
            }
            return best;
        }

        static Vector2 Project(Vector2 point, Vector2 a, Vector2 b)
        {
            Vector2 ab = b - a;
            float len = ab.sqrMagnitude;
            float t = len == 0 ? 0 : Math.Clamp(Vector2.Dot(point - a, ab) / len, 0f, 1f);
            return a + ab * t;
        }

        static bool Inside(Vector2 point, Vector2[] polygon)
        {
            bool inside = false;
            for (int i = 0, j = polygon.Length - 1; i < polygon.Length; j = i++)
                if ((polygon[i].y > point.y) != (polygon[j].y > point.y)
                    && point.x < (polygon[j].x - polygon[i].x) * (point.y - polygon[i].y) / (polygon[j].y - polygon[i].y) + polygon[i].x)
                    inside = !inside;
            return inside;
        }

        /// <summary>One fixed step: constant forces, then bodies that are not kinematic move by their velocity.</summary>
        internal static void Step(float dt)
        {
            foreach (GameObject go in Engine.Live())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body == null || body.isKinematic) continue;
                foreach (ConstantForce2D cf in go.GetComponents<ConstantForce2D>()) if (cf.enabled) body.AddForce(cf.force);
                go.transform.position += (Vector3)(body.velocity * dt);
            }
        }
    }
}
