// Stand-in for the Unity engine: 2D physics, plainly. Bodies move by their velocity with gravity added; colliders
// are circles, and two that begin to overlap, one of them a trigger, send OnTriggerEnter2D to both objects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f, gravityScale = 1f;

        public void AddForce(Vector2 force) => velocity += force * (Time.fixedDeltaTime / mass);
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        /// <summary>The first collider, on a layer in the mask, that the circle touches.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Engine.Live<CircleCollider2D>().FirstOrDefault(c =>
                (layerMask & 1 << c.gameObject.layer) != 0 && Touch(c.transform.position, point, c.radius + radius));

        static bool Touch(Vector3 a, Vector3 b, float distance) => (a - b).magnitude < distance;

        internal static void Step()
        {
            foreach (var body in Engine.Live<Rigidbody2D>())
            {
                body.velocity += gravity * (body.gravityScale * Time.fixedDeltaTime);
                body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
            }
            var colliders = Engine.Live<CircleCollider2D>();
            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && Touch(a.transform.position, b.transform.position, a.radius + b.radius))
                        now.Add((a, b));
                }
            foreach (var (a, b) in now.Where(pair => !touching.Contains(pair)))
                foreach (var (self, other) in new[] { (a, b), (b, a) })
                    foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Engine.Send(behaviour, "OnTriggerEnter2D", other);
            touching = now;
        }
    }
}
