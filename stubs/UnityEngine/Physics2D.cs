// Stand-in for UnityEngine's 2D colliders and trigger messages (engine not available here).
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public abstract Bounds bounds { get; }

        // World-space box around the given local points.
        protected Bounds Around(IEnumerable<Vector2> localPoints)
        {
            bool first = true;
            var b = new Bounds();
            foreach (var p in localPoints)
            {
                var w = transform.TransformPoint(p + offset);
                if (first) { b = new Bounds(w, Vector3.zero); first = false; }
                else b.Encapsulate(w);
            }
            return b;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;

        public override Bounds bounds
        {
            get
            {
                var h = size / 2f;
                return Around(new[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(h.x, h.y), new Vector2(-h.x, h.y) });
            }
        }

        // Added without a size: fit the sprite, as the engine does.
        void Awake()
        {
            if (size != Vector2.zero) return;
            var sprite = GetComponent<SpriteRenderer>()?.sprite;
            if (sprite == null) { size = Vector2.one; return; }
            var b = sprite.bounds;
            size = b.size;
            offset = b.center;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        public override Bounds bounds => Around(points);
    }

    public class Collision2D
    {
        public Collider2D collider, otherCollider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // Each frame: pairs of enabled colliders on different objects, at least one a trigger, whose world bounds
        // overlap (in x and y) get OnTriggerEnter2D, then OnTriggerStay2D while they overlap, then OnTriggerExit2D.
        internal static void Simulate()
        {
            var cols = new List<(Collider2D c, Bounds b)>();
            foreach (var beh in Runtime.behaviours)
                if (beh is Collider2D c && c.isActiveAndEnabled) cols.Add((c, c.bounds));
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var (a, ab) = cols[i];
                    var (b, bb) = cols[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(ab, bb)) now.Add((a, b));
                }
            var before = touching;
            touching = now;
            foreach (var pair in before)
                if (!now.Contains(pair)) Send(pair, "OnTriggerExit2D");
            foreach (var pair in now)
                Send(pair, before.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
        }

        static bool Overlap(Bounds a, Bounds b)
            => a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            Tell(pair.a, pair.b, message);
            Tell(pair.b, pair.a, message);
        }

        // Trigger messages reach every script on the object, enabled or not, while the object lives.
        static void Tell(Collider2D self, Collider2D other, string message)
        {
            if (!self.gameObject) return;
            foreach (var mb in self.GetComponents<MonoBehaviour>()) Runtime.Call(mb, message, other);
        }

        internal static void Clear() => touching.Clear();
    }
}
