// Stand-in for UnityEngine's 2D physics: bodies move by their velocity each fixed step; circle and
// box colliders report their overlaps as trigger or collision messages. No full physics engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        /// <summary>The nearest Rigidbody2D at or above this collider.</summary>
        internal Rigidbody2D body
        {
            get
            {
                for (var t = transform; t; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D b && b) return b;
                return null;
            }
        }

        internal Vector2 centre => transform.TransformPoint(offset);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public Transform transform;
        public ContactPoint2D[] contacts;
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Moves the bodies, then sends Enter once (and Stay for triggers) for each overlapping pair.</summary>
        internal static void Step()
        {
            // Bodies move only by their velocity here; Unity's Rigidbody2D also pulls them down by
            // gravity, at scale 1 unless changed.
            foreach (var body in Engine.Live<Rigidbody2D>()) body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            var colliders = Engine.Live<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = a.body, bodyB = b.body;
                    // Two box colliders are never tested here, while Unity also reports box-box
                    // overlaps.
                    if (bodyA == bodyB || (a is BoxCollider2D && b is BoxCollider2D) || !Overlap(a, b, out var normal)) continue;
                    now.Add((a, b));
                    bool enter = !touching.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        var message = enter ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                        Tell(a, message, b);
                        Tell(b, message, a);
                        continue;
                    }
                    if (enter)
                    {
                        Tell(a, "OnCollisionEnter2D", Hit(b, normal));
                        Tell(b, "OnCollisionEnter2D", Hit(a, -normal));
                    }
                    Stop(bodyA, normal);
                    Stop(bodyB, -normal);
                }
            // Pairs that stop touching simply drop out of the set: no OnTriggerExit2D or
            // OnCollisionExit2D is sent, and solid pairs get no OnCollisionStay2D, all of which
            // Unity sends.
            touching = now;
        }

        static Collision2D Hit(Collider2D other, Vector2 normal) => new Collision2D
        {
            collider = other,
            transform = other.body ? other.body.transform : other.transform,
            contacts = new[] { new ContactPoint2D { normal = normal } },
        };

        /// <summary>A body does not keep moving into a solid collider: the part of its velocity into it is dropped.</summary>
        static void Stop(Rigidbody2D body, Vector2 normal)
        {
            float into = body ? Vector2.Dot(body.velocity, normal) : 0;
            if (into < 0) body.velocity -= normal * into;
        }

        /// <summary>The message goes to the collider's object and to its body's object.</summary>
        static void Tell(Collider2D collider, string message, object other)
        {
            var objects = new[] { collider.gameObject, collider.body?.gameObject }.Where(o => o != null).Distinct();
            foreach (var b in objects.SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()))
                if (b.started && b.Live) Engine.Send(b, message, other);
        }

        /// <summary>Circle-circle or circle-box; the normal points from b toward a.</summary>
        static bool Overlap(Collider2D a, Collider2D b, out Vector2 normal)
        {
            if (a is BoxCollider2D)
            {
                bool hit = Overlap(b, a, out normal);
                normal = -normal;
                return hit;
            }
            float radius = ((CircleCollider2D)a).radius * a.transform.lossyScale;
            if (b is CircleCollider2D circle)
            {
                var gap = a.centre - b.centre;
                normal = gap.normalized;
                return gap.magnitude < radius + circle.radius * b.transform.lossyScale;
            }
            var half = ((BoxCollider2D)b).size * (b.transform.lossyScale / 2);
            float angle = b.transform.worldAngle;
            Vector2 local = Transform.Turn(a.centre - b.centre, -angle);
            var nearest = new Vector2(System.Math.Clamp(local.x, -half.x, half.x), System.Math.Clamp(local.y, -half.y, half.y));
            var away = local - nearest;
            normal = Transform.Turn(away.magnitude > 0 ? away.normalized : local.normalized, angle);
            return away.magnitude < radius;
        }
    }
}
