using UnityEngine;

namespace VellaDor.Zombie.Battle.Debug
{
    /// <summary>
    /// Draws the outline of a RectangleCollider centred on this transform, flattened to z = 0.
    /// </summary>
    public class DrawRectangleCollider : DrawCollider
    {
        public override void OnDrawCollider()
        {
            // A hard cast: a null col reaches the return below, but a collider of another type
            // throws here.
            var rect = (RectangleCollider)col;
            if (rect == null)
                return;
            Gizmos.color = debugColor;
            // Corners are half the width and height either side of the position. For example,
            // width 4 and height 2 at (10, 5) give TL (8, 6) and BR (12, 4).
            var TL = new Vector3(transform.position.x - rect.width / 2,
                transform.position.y + rect.height / 2,
                0);
            var TR = new Vector3(transform.position.x + rect.width / 2,
                transform.position.y + rect.height / 2,
                0);
            var BR = new Vector3(transform.position.x + rect.width / 2,
                transform.position.y - rect.height / 2,
                0);
            var BL = new Vector3(transform.position.x - rect.width / 2,
                transform.position.y - rect.height / 2,
                0);
            // Four edges drawn in order TL, TR, BR, BL close the rectangle.
            Gizmos.DrawLine(TL, TR);
            Gizmos.DrawLine(TR, BR);
            Gizmos.DrawLine(BR, BL);
            Gizmos.DrawLine(BL, TL);
        }

    }
}
