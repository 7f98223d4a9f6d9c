// Stand-in for the Unity engine's 2D physics, camera and input (not Unity itself): bodies move by
// their velocity each fixed step, touching colliders get their contact messages, a raycast finds the
// collider under a point, and the input is what the host feeds for one frame. There is no bounce
// response: the scripts make their own.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public abstract class Collider2D : Component
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }

        /// <summary>The point of this collider nearest to the given one.</summary>
        internal abstract Vector2 Closest(Vector2 point);

        internal bool Contains(Vector2 point) => Vector2.Distance(Closest(point), point) < 1e-4f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        public override Bounds bounds => new Bounds(transform.position, new Vector3(radius * transform.localScale.x, radius * transform.localScale.x));

        internal override Vector2 Closest(Vector2 point)
        {
            Vector2 center = transform.position;
            Vector2 gap = point - center;
            float r = radius * transform.localScale.x;
            return gap.magnitude <= r ? point : center + gap.normalized * r;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public override Bounds bounds => new Bounds(transform.position, new Vector3(size.x * transform.localScale.x / 2, size.y * transform.localScale.y / 2));

        internal override Vector2 Closest(Vector2 point)
        {
            Bounds b = bounds;
            return new Vector2(Math.Clamp(point.x, b.center.x - b.extents.x, b.center.x + b.extents.x),
                               Math.Clamp(point.y, b.center.y - b.extents.y, b.center.y + b.extents.y));
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        /// <summary>The other object's collider.</summary>
        public Collider2D collider;
        public ContactPoint2D[] contacts;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider?.transform;
    }

    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            new RaycastHit2D { collider = Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => c.Contains(origin)) };

        /// <summary>
        /// One fixed step. Pairs with a body that overlap get Enter on their first step of contact and
        /// Stay on the following ones: triggers when either collider is one, else collisions.
        /// </summary>
        internal static void Simulate()
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    // The box, where there is one, gives the exact nearest point to the other's centre.
                    Collider2D near = b is BoxCollider2D ? b : a, far = near == a ? b : a;
                    Vector2 point = near.Closest(far.bounds.center);
                    if (!far.Contains(point)) continue;
                    string phase = touching.Contains((a, b)) ? "Stay2D" : "Enter2D";
                    now.Add((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        Engine.Broadcast(new[] { a.gameObject }, "OnTrigger" + phase, b);
                        Engine.Broadcast(new[] { b.gameObject }, "OnTrigger" + phase, a);
                    }
                    else
                    {
                        ContactPoint2D[] contacts = { new ContactPoint2D { point = point } };
                        Engine.Broadcast(new[] { a.gameObject }, "OnCollision" + phase, new Collision2D { collider = b, contacts = contacts });
                        Engine.Broadcast(new[] { b.gameObject }, "OnCollision" + phase, new Collision2D { collider = a, contacts = contacts });
                    }
                }
            }
            touching = now;
        }
    }

    /// <summary>A screen point is the world point: there is no projection.</summary>
    public class Camera
    {
        public static Camera main { get; } = new Camera();
        public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = position, direction = new Vector3(0, 0, 1) };
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>What the host fed for this frame; presses, releases, touches and keys last one frame.</summary>
    public static class Input
    {
        internal static bool held, down, up;
        private static Vector3 mouse;
        private static Touch[] touches = new Touch[0];
        private static KeyCode? key;

        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButtonUp(int button) => up;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode code) => key == code;
        public static bool GetKeyUp(string name) => key == Enum.Parse<KeyCode>(name, true);

        internal static void Feed(Vector2 position, bool pressed, Touch? touch, KeyCode? pressedKey)
        {
            mouse = position;
            down |= pressed && !held;
            up |= !pressed && held;
            held = pressed;
            if (touch != null) touches = new[] { touch.Value };
            key = pressedKey ?? key;
        }

        internal static void EndFrame()
        {
            down = up = false;
            touches = new Touch[0];
            key = null;
        }
    }
}
