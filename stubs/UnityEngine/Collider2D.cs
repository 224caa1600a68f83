// Stand-in for Unity: UnityEngine.Collider2D. The Engine reports trigger contacts between colliders.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal virtual Vector2 Extents => Vector2.zero;

        /// <summary>
        /// Tests boxes around the world centres only, ignoring offset, rotation and scale, which
        /// Unity's Physics2D takes into account.
        /// </summary>
        internal bool Overlaps(Collider2D other)
        {
            Vector2 distance = (Vector2)transform.position - (Vector2)other.transform.position;
            return System.Math.Abs(distance.x) < Extents.x + other.Extents.x
                && System.Math.Abs(distance.y) < Extents.y + other.Extents.y;
        }
    }
}
