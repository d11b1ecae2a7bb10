using UnityEngine;

namespace VellaDor.Zombie.Battle
{
    /// <summary>
    /// A shape in the battle's xy plane, placed at its owner's position; the battle uses no
    /// physics engine.
    /// </summary>
    public interface ICollider
    {
    }

    public class CircleCollider : ICollider
    {
        public float radius;

        public CircleCollider(float radius)
        {
            this.radius = radius;
        }
    }

    /// <summary>
    /// Centred on its owner's position; pivot is the point shots aim at, relative to the owner.
    /// </summary>
    public class RectangleCollider : ICollider
    {
        public float width;
        public float height;
        public Vector2 pivot;

        public RectangleCollider(float width, float height, Vector2 pivot)
        {
            this.width = width;
            this.height = height;
            this.pivot = pivot;
        }
    }

    public static class CollisionTools
    {
        /// <summary>
        /// Whether the circle at posA and the rectangle at posB overlap, in x and y.
        /// </summary>
        public static bool Is2DIntersectBetweenRectangleAndCircle(Vector3 posA, ICollider colA, Vector3 posB, ICollider colB)
        {
            var circle = (CircleCollider)colA;
            var rect = (RectangleCollider)colB;
            float dx = posA.x - Mathf.Clamp(posA.x, posB.x - rect.width / 2, posB.x + rect.width / 2);
            float dy = posA.y - Mathf.Clamp(posA.y, posB.y - rect.height / 2, posB.y + rect.height / 2);
            return dx * dx + dy * dy <= circle.radius * circle.radius;
        }
    }
}
