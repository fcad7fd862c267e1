// A stand-in for the Unity engine: plain 2D physics with axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        internal Vector2 force;
        internal Vector2? target;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += f * (1f / mass);
            else force += f;
        }

        /// <summary>The force turns with the body's rotation.</summary>
        public void AddRelativeForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force) => AddForce(transform.rotation * f, mode);

        /// <summary>The body is moved there in the next physics step.</summary>
        public void MovePosition(Vector2 p) => target = p;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal virtual Vector2 Size => Vector2.zero;
        /// <summary>
        /// The centre is the transform position plus offset with no rotation or scale, while Unity
        /// turns and scales the box and its offset with the transform.
        /// </summary>
        internal Vector2 Center => (Vector2)transform.position + offset;
        internal Vector2 Min => Center - Size * 0.5f;
        internal Vector2 Max => Center + Size * 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        public const int AllLayers = -1;
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        const float touching = 0.01f;

        static List<Collider2D> Colliders() => Engine.Live<Collider2D>().Where(Engine.Runs).ToList();

        /// <summary>
        /// Moves each body, pushes its solid boxes out of the solid boxes that have no body, then sends
        /// the enter and exit messages of the pairs that started or stopped overlapping.
        /// </summary>
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            List<Collider2D> colliders = Colliders();
            Dictionary<Collider2D, Rigidbody2D> bodyOf = colliders.ToDictionary(c => c, c => c.attachedRigidbody);
            List<Collider2D> walls = colliders.Where(c => !c.isTrigger && bodyOf[c] == null).ToList();
            foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>().Where(b => b.gameObject.activeInHierarchy))
            {
                body.velocity += (gravity * body.gravityScale + body.force * (1f / body.mass)) * dt;
                body.force = Vector2.zero;
                body.position = body.target ?? body.position + body.velocity * dt;
                body.target = null;
                // Only a body's own boxes are pushed out of boxes that have no body; two bodies
                // pass through each other here, while Unity separates them too.
                foreach (Collider2D box in colliders.Where(c => !c.isTrigger && c.gameObject == body.gameObject))
                    foreach (Collider2D wall in walls) PushOut(body, box, wall);
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (bodyOf[a] == bodyOf[b]) continue;
                    if (Gap(a, b) < (trigger ? 0f : touching)) now.Add((a, b));
                }
            foreach (var (a, b) in now.Where(p => !contacts.Contains(p)).ToList())
            {
                string message = a.isTrigger || b.isTrigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
                Tell(a, b, message);
                Tell(b, a, message);
            }
            // Exits are sent only for pairs with a trigger and no stay messages exist, so
            // OnCollisionExit2D and the Stay calls that Unity sends never arrive.
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)).ToList())
            {
                Tell(a, b, "OnTriggerExit2D");
                Tell(b, a, "OnTriggerExit2D");
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Tell(Collider2D receiver, Collider2D other, string message)
        {
            object arg = message == "OnCollisionEnter2D" ? new Collision2D { collider = other } : other;
            foreach (MonoBehaviour mb in receiver.gameObject.components.OfType<MonoBehaviour>().ToList())
                Engine.Send(mb, message, arg);
        }

        /// <summary>How far apart two boxes are: below zero they overlap by that much on both axes.</summary>
        static float Gap(Collider2D a, Collider2D b) =>
            Math.Max(Math.Max(a.Min.x - b.Max.x, b.Min.x - a.Max.x), Math.Max(a.Min.y - b.Max.y, b.Min.y - a.Max.y));

        static void PushOut(Rigidbody2D body, Collider2D box, Collider2D wall)
        {
            float left = box.Max.x - wall.Min.x, right = wall.Max.x - box.Min.x;
            float down = box.Max.y - wall.Min.y, up = wall.Max.y - box.Min.y;
            if (left <= 0 || right <= 0 || down <= 0 || up <= 0) return;
            float dx = left < right ? -left : right, dy = down < up ? -down : up;
            if (Math.Abs(dx) < Math.Abs(dy))
            {
                body.position += new Vector2(dx, 0);
                if (body.velocity.x * dx < 0) body.velocity.x = 0;
            }
            else
            {
                body.position += new Vector2(0, dy);
                if (body.velocity.y * dy < 0) body.velocity.y = 0;
            }
        }

        static IEnumerable<Collider2D> InMask(int layerMask) =>
            Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0);

        static bool Touches(Collider2D c, Vector2 point, float radius)
        {
            float x = Mathf.Clamp(point.x, c.Min.x, c.Max.x), y = Mathf.Clamp(point.y, c.Min.y, c.Max.y);
            return (x - point.x) * (x - point.x) + (y - point.y) * (y - point.y) <= radius * radius;
        }

        /// <summary>
        /// The default mask takes every layer, while Unity's default leaves out the Ignore Raycast
        /// layer.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = AllLayers) =>
            OverlapCircleAll(point, radius, layerMask).FirstOrDefault();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = AllLayers) =>
            InMask(layerMask).Where(c => Touches(c, point, radius)).ToArray();

        /// <summary>The box is axis-aligned; angle is not used.</summary>
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask = AllLayers) =>
            InMask(layerMask).FirstOrDefault(c => Math.Abs(c.Center.x - point.x) * 2 <= c.Size.x + size.x
                                               && Math.Abs(c.Center.y - point.y) * 2 <= c.Size.y + size.y);
    }
}
