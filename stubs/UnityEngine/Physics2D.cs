// Stand-in for the Unity engine (not Unity): a plain 2D physics. Bodies move by their velocity in world
// units; each step, every pair of overlapping active colliders gets trigger messages where either is a
// trigger, else collision messages: enter when they first overlap, stay after, exit when they part.
// Nothing is pushed apart, and a collider switched off or destroyed gets no message.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    static class Physics2D
    {
        struct Shape
        {
            public Collider2D collider;
            public Vector2 center, half;
            public bool circle;
        }

        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() => touching.Clear();

        internal static void Step()
        {
            // No gravity is applied and each step lasts one scaled frame, unlike Unity, where
            // dynamic bodies fall and physics runs on the fixed timestep.
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                if (body.simulated) body.transform.position += (Vector3)(body.velocity * Time.deltaTime);

            var shapes = new List<Shape>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
                if (c.enabled) shapes.Add(ShapeOf(c));
            shapes.Sort((a, b) => (a.center.x - a.half.x).CompareTo(b.center.x - b.half.x));
            var pairs = new List<(Shape, Shape)>();
            // Any two overlapping colliders make a pair here, even when neither has a Rigidbody2D,
            // unlike Unity, which needs a body on at least one side.
            for (int i = 0; i < shapes.Count; i++)
                for (int j = i + 1; j < shapes.Count && shapes[j].center.x - shapes[j].half.x < shapes[i].center.x + shapes[i].half.x; j++)
                    if (Overlap(shapes[i], shapes[j])) pairs.Add((shapes[i], shapes[j]));

            HashSet<(Collider2D, Collider2D)> before = touching;
            touching = new HashSet<(Collider2D, Collider2D)>();
            foreach (var (a, b) in pairs)
            {
                if (!a.collider.isActiveAndEnabled || !b.collider.isActiveAndEnabled) continue;
                var key = Key(a.collider, b.collider);
                touching.Add(key);
                Send(a, b, before.Contains(key) ? "Stay" : "Enter");
            }
            foreach (var (a, b) in before)
                if (!touching.Contains((a, b)) && a.isActiveAndEnabled && b.isActiveAndEnabled) Send(ShapeOf(a), ShapeOf(b), "Exit");
        }

        static (Collider2D, Collider2D) Key(Collider2D a, Collider2D b) => a.id < b.id ? (a, b) : (b, a);

        static void Send(Shape a, Shape b, string phase)
        {
            if (a.collider.isTrigger || b.collider.isTrigger)
            {
                SendTo(a.collider, "OnTrigger" + phase + "2D", b.collider);
                SendTo(b.collider, "OnTrigger" + phase + "2D", a.collider);
                return;
            }
            Vector2 normal = (a.center - Closest(b, a.center)).normalized;
            if (normal == Vector2.zero) normal = (a.center - b.center).normalized;
            SendTo(a.collider, "OnCollision" + phase + "2D", Hit(b, normal));
            SendTo(b.collider, "OnCollision" + phase + "2D", Hit(a, -normal));
        }

        static Collision2D Hit(Shape other, Vector2 normal) =>
            new Collision2D { gameObject = other.collider.gameObject, contacts = new[] { new ContactPoint2D { normal = normal } } };

        static void SendTo(Collider2D c, string message, object arg)
        {
            // Only enabled scripts on the collider's own object get the message, unlike Unity,
            // which also sends it to the body's object and also to disabled scripts.
            foreach (Component script in c.gameObject.components.ToArray())
                if (script is MonoBehaviour b && b.isActiveAndEnabled) Engine.Send(b, message, arg);
        }

        static Shape ShapeOf(Collider2D c)
        {
            Vector3 scale = c.transform.lossyScale;
            var shape = new Shape { collider = c, center = c.transform.position };
            if (c is CircleCollider2D circle)
            {
                float r = circle.radius * Math.Abs(scale.x);
                shape.half = new Vector2(r, r);
                shape.circle = true;
            }
            else
            {
                Vector2 size = ((BoxCollider2D)c).size;
                shape.half = new Vector2(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y)) / 2;
            }
            return shape;
        }

        /// <summary>The point of the shape nearest to p: a box's clamped point, a circle's centre.</summary>
        static Vector2 Closest(Shape s, Vector2 p) => s.circle ? s.center
            : new Vector2(Math.Clamp(p.x, s.center.x - s.half.x, s.center.x + s.half.x), Math.Clamp(p.y, s.center.y - s.half.y, s.center.y + s.half.y));

        static bool Overlap(Shape a, Shape b)
        {
            if (a.circle && b.circle) return (a.center - b.center).sqrMagnitude < (a.half.x + b.half.x) * (a.half.x + b.half.x);
            if (a.circle) return (a.center - Closest(b, a.center)).sqrMagnitude < a.half.x * a.half.x;
            if (b.circle) return (b.center - Closest(a, b.center)).sqrMagnitude < b.half.x * b.half.x;
            return Math.Abs(a.center.x - b.center.x) < a.half.x + b.half.x && Math.Abs(a.center.y - b.center.y) < a.half.y + b.half.y;
        }
    }
}
