using UnityEngine;

namespace VellaDor.Zombie.Battle.Debug
{
    /// <summary>
    /// Draws its collider in the editor's scene view, in debugColor.
    /// </summary>
    public abstract class DrawCollider : MonoBehaviour
    {
        public ICollider col;
        public Color debugColor = Color.green;

        public abstract void OnDrawCollider();

        void OnDrawGizmos()
        {
            OnDrawCollider();
        }
    }
}
