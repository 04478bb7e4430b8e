// Stands in for Unity's 2D physics: a BoxCollider2D hit by a point, and a Rigidbody2D that moves
// its object.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;

        public bool OverlapPoint(Vector2 point)
        {
            Vector3 centre = transform.position;
            return enabled && gameObject.activeInHierarchy && Math.Abs(point.x - centre.x) <= size.x / 2 && Math.Abs(point.y - centre.y) <= size.y / 2;
        }
    }

    public class Rigidbody2D : Component
    {
        public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);
    }
}
