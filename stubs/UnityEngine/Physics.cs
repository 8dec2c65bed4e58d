// Stand-in for the Unity engine (UnityEngine): simple 2D physics with gravity, forces, box overlaps
// and their trigger and collision messages; no collision response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each Simulate step adds gravity and the accumulated force to each body's velocity, moves the
    /// body and clears its force, then tests each pair of boxes and messages both objects on the
    /// step a touch begins.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1, gravityScale = 1;
        internal Vector2 force;

        public void AddForce(Vector2 force)
        {
            this.force += force;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        // Whether a box of the given half size at the point overlaps this one.
        internal bool Holds(Vector2 point, Vector2 half)
        {
            return Math.Abs(point.x - transform.position.x) < Half.x + half.x
                && Math.Abs(point.y - transform.position.y) < Half.y + half.y;
        }

        internal Vector2 Half => new Vector2(size.x * transform.localScale.x / 2, size.y * transform.localScale.y / 2);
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
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // Unlike Unity, this stub ignores the direction and finds only a box that holds the
            // origin point.
            return new RaycastHit2D { collider = Engine.All<BoxCollider2D>().Find(c => c.enabled && c.Holds(origin, Vector2.zero)) };
        }

        internal static void Simulate()
        {
            foreach (Rigidbody2D body in Engine.All<Rigidbody2D>())
            {
                body.velocity += (new Vector2(0, -9.81f) * body.gravityScale + body.force * (1 / body.mass)) * Time.deltaTime;
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                body.force = Vector2.zero;
            }
            List<BoxCollider2D> colliders = Engine.All<BoxCollider2D>();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    if (a.enabled && b.enabled && a.gameObject != b.gameObject && a.gameObject.Live && b.gameObject.Live
                        && (a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()) && a.Holds(b.transform.position, b.Half))
                    {
                        now.Add((a, b));
                        if (touching.Contains((a, b)))
                        {
                            continue;
                        }
                        // Unlike Unity, which also sends stay and exit messages, this stub sends
                        // only enter messages.
                        if (a.isTrigger || b.isTrigger)
                        {
                            a.gameObject.SendMessage("OnTriggerEnter2D", b);
                            b.gameObject.SendMessage("OnTriggerEnter2D", a);
                        }
                        else
                        {
                            a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                            b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                        }
                    }
                }
            }
            touching = now;
        }
    }
}
