// Stand-in for the Unity engine (UnityEngine): 2-D physics on axis-aligned boxes (colliders, raycasts, bodies, layers).
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector2 HalfSize { get { return Vector2.zero; } }

        // The box in world units around the transform position (rotation and scale not applied).
        internal Vector2 Min { get { return (Vector2)transform.position - HalfSize; } }
        internal Vector2 Max { get { return (Vector2)transform.position + HalfSize; } }

        // Overlapping by more than a hair: boxes that only touch do not.
        internal bool Overlaps(Collider2D o)
        {
            const float eps = 1e-3f;
            Vector2 a0 = Min, a1 = Max, b0 = o.Min, b1 = o.Max;
            return Math.Min(a1.x, b1.x) - Math.Max(a0.x, b0.x) > eps && Math.Min(a1.y, b1.y) - Math.Max(a0.y, b0.y) > eps;
        }

        // Distance along a unit direction to the box (0 when the ray starts inside); a zero direction is a point test.
        internal bool Cast(Vector2 origin, Vector2 dir, float maxDistance, out float distance)
        {
            Vector2 lo = Min, hi = Max;
            double tMin = double.NegativeInfinity, tMax = double.PositiveInfinity;
            float[] o = { origin.x, origin.y }, d = { dir.x, dir.y }, l = { lo.x, lo.y }, h = { hi.x, hi.y };
            distance = 0;
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(d[i]) < 1e-9)
                {
                    if (o[i] < l[i] || o[i] > h[i])
                        return false;
                    continue;
                }
                double t1 = (l[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            if (tMax < tMin || tMax < 0)
                return false;
            distance = (float)Math.Max(0, tMin);
            return distance <= maxDistance;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 HalfSize { get { return size * 0.5f; } }
    }

    // Moves its object by velocity each physics step.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;

        public Transform transform { get { return collider == null ? null : collider.transform; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        // The nearest enabled collider of an active object on a layer in the mask.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 dir = direction.normalized;
            RaycastHit2D best = new RaycastHit2D();
            float bestDistance = float.PositiveInfinity;
            foreach (Collider2D c in Engine.Colliders())
            {
                float d;
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Cast(origin, dir, distance, out d) && d < bestDistance)
                {
                    bestDistance = d;
                    best.collider = c;
                    best.point = origin + dir * d;
                }
            }
            return best;
        }
    }

    public struct LayerMask
    {
        int mask;

        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { LayerMask m = new LayerMask(); m.mask = i; return m; }

        // -1 for a name no layer has.
        public static int NameToLayer(string layerName) { return Array.IndexOf(Engine.layers, layerName); }

        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames)
            {
                int l = NameToLayer(n);
                if (l >= 0)
                    m |= 1 << l;
            }
            return m;
        }
    }
}
