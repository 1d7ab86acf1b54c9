// A stand-in for the Unity engine: plain 2D bodies and box-shaped colliders, written from what the
// game's scripts call. Not the engine's own code; Engine.Step moves the bodies.
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1;

        // Mass 1: a force changes the speed by force times one physics step.
        public void AddForce(Vector2 force) { velocity += force * Engine.FrameTime; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual Vector2 Size { get { return new Vector2(1, 1); } }

        // The box it fills: centre = position + offset times scale, size times |scale|.
        internal bool Bounds(out Vector2 min, out Vector2 max)
        {
            Vector3 scale = transform.lossyScale;
            Vector2 centre = (Vector2)transform.position + new Vector2(offset.x * scale.x, offset.y * scale.y);
            Vector2 half = new Vector2(Size.x * Math.Abs(scale.x), Size.y * Math.Abs(scale.y)) / 2;
            min = centre - half;
            max = centre + half;
            return scale.x != 0 && scale.y != 0;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size { get { return size; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Size { get { return new Vector2(radius * 2, radius * 2); } }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        // The first collider on a layer of the mask that the segment from start to end crosses.
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            foreach (GameObject go in Engine.SceneObjects(true))
            {
                if ((layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component component in go.components)
                    if (component is Collider2D c && c.enabled && c.Bounds(out Vector2 min, out Vector2 max) && Crosses(start, end, min, max))
                        return new RaycastHit2D { collider = c };
            }
            return new RaycastHit2D();
        }

        static bool Crosses(Vector2 a, Vector2 b, Vector2 min, Vector2 max)
        {
            float t0 = 0, t1 = 1;
            return Clip(a.x, b.x - a.x, min.x, max.x, ref t0, ref t1) && Clip(a.y, b.y - a.y, min.y, max.y, ref t0, ref t1);
        }

        static bool Clip(float from, float delta, float min, float max, ref float t0, ref float t1)
        {
            if (delta == 0) return from >= min && from <= max;
            float ta = (min - from) / delta, tb = (max - from) / delta;
            if (ta > tb) { float t = ta; ta = tb; tb = t; }
            t0 = Math.Max(t0, ta);
            t1 = Math.Min(t1, tb);
            return t0 <= t1;
        }
    }
}
