// Stand-in for the Unity engine: 2D colliders judged by their axis-aligned bounds, bodies that move
// by their velocity, and layers. No forces and no pushing apart.
using System;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>The collider's rectangle in the object's own coordinates.</summary>
        internal abstract Rect Shape();

        internal Rect area
        {
            get
            {
                Rect r = Shape();
                Vector3 p = transform.position;
                return new Rect(r.x + p.x, r.y + p.y, r.width, r.height);
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal override Rect Shape() => new Rect(offset.x - size.x / 2, offset.y - size.y / 2, size.x, size.y);
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        internal override Rect Shape()
        {
            float xMin = points.Min(p => p.x), yMin = points.Min(p => p.y);
            return new Rect(xMin, yMin, points.Max(p => p.x) - xMin, points.Max(p => p.y) - yMin);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        /// <summary>
        /// The position is set at once, while Unity's MovePosition moves the body during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector2 position) => this.position = position;
    }

    public class Collision2D { }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        public static int NameToLayer(string layerName) => Array.IndexOf(Engine.layers, layerName);

        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | 1 << l);
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Object.FindObjectsOfType<Collider2D>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Near(c.area, point, radius)).ToArray();

        static bool Near(Rect r, Vector2 p, float radius)
        {
            float dx = Math.Max(Math.Max(r.xMin - p.x, p.x - r.xMax), 0), dy = Math.Max(Math.Max(r.yMin - p.y, p.y - r.yMax), 0);
            return dx * dx + dy * dy <= radius * radius;
        }
    }
}
