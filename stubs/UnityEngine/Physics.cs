// A plain stand-in for Unity's 2D physics, not Unity: boxes, gravity, standing on and stopping at solid
// boxes, trigger and collision messages, and raycasts on layers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        // Centre and half extents: size times scale, centred on the transform's position.
        internal (float x, float y, float w, float h) Box()
        {
            var size = ((BoxCollider2D)this).size;
            var t = transform;
            return (t.position.x, t.position.y, Mathf.Abs(size.x * t.localScale.x) / 2, Mathf.Abs(size.y * t.localScale.y) / 2);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        public void AddForce(Vector2 force)
        {
            // With no mass, the force times 1/60 goes into the velocity at once (400 up gives
            // 6.67); Unity divides by mass and applies it over its fixed step.
            velocity.x += force.x * Time.deltaTime;
            velocity.y += force.y * Time.deltaTime;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        static List<(Collider2D, Collider2D)> touching = new();

        static List<T> Active<T>() => Application.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();

        static List<Collider2D> Colliders() => Active<Collider2D>().Where(c => c.enabled).ToList();

        internal static void Step()
        {
            var colliders = Colliders();
            var now = new List<(Collider2D, Collider2D)>();
            foreach (var body in Active<Rigidbody2D>())
            {
                var t = body.transform;
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                t.position = new Vector3(t.position.x + body.velocity.x * Time.deltaTime, t.position.y + body.velocity.y * Time.deltaTime, t.position.z);
                var self = body.GetComponent<Collider2D>();
                if (self == null || !self.enabled)
                    continue;
                foreach (var other in colliders)
                {
                    var (a, b) = (self.Box(), other.Box());
                    float dx = a.w + b.w - Mathf.Abs(a.x - b.x), dy = a.h + b.h - Mathf.Abs(a.y - b.y);
                    if (other == self || dx <= 0 || dy <= 0)
                        continue;
                    if (!now.Contains((other, self)))
                        now.Add((self, other));
                    if (self.isTrigger || other.isTrigger)
                        continue;
                    // Pushed out along the axis of least overlap, and stopped on it.
                    var p = t.position;
                    if (dx < dy)
                    {
                        p.x += a.x < b.x ? -dx : dx;
                        body.velocity.x = 0;
                    }
                    else
                    {
                        p.y += a.y < b.y ? -dy : dy;
                        body.velocity.y = 0;
                    }
                    t.position = p;
                }
            }
            foreach (var (a, b) in now)
            {
                if (!touching.Contains((a, b)) && !touching.Contains((b, a)))
                    Tell(a, b, true);
            }
            foreach (var (a, b) in touching)
            {
                if (!now.Contains((a, b)) && !now.Contains((b, a)))
                    Tell(a, b, false);
            }
            touching = now;
        }

        static void Tell(Collider2D a, Collider2D b, bool enter)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            // Leaving a solid contact sends nothing here, unlike Unity, which sends
            // OnCollisionExit2D; no Stay messages are sent either.
            if (!enter && !trigger)
                return;
            string message = !enter ? "OnTriggerExit2D" : trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
            foreach (var (to, from) in new[] { (a, b), (b, a) })
            {
                if (to.gameObject.activeInHierarchy)
                    to.gameObject.SendMessage(message, trigger ? from : new Collision2D { gameObject = from.gameObject });
            }
        }

        // The nearest box on the mask's layers that the segment meets; one that holds the origin counts.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (var c in Colliders())
            {
                var box = c.Box();
                float from = 0, to = distance;
                if ((layerMask >> c.gameObject.layer & 1) == 1 && Slab(origin.x, direction.x, box.x, box.w, ref from, ref to)
                    && Slab(origin.y, direction.y, box.y, box.h, ref from, ref to) && from < nearest)
                {
                    nearest = from;
                    hit.collider = c;
                }
            }
            return hit;
        }

        // Narrows [from, to] to where the ray lies within the box on one axis; false once that is empty.
        static bool Slab(float origin, float direction, float centre, float half, ref float from, ref float to)
        {
            if (direction == 0)
                return Mathf.Abs(origin - centre) <= half;
            float a = (centre - half - origin) / direction, b = (centre + half - origin) / direction;
            from = System.Math.Max(from, System.Math.Min(a, b));
            to = System.Math.Min(to, System.Math.Max(a, b));
            return from <= to;
        }
    }
}
