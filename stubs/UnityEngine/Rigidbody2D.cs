// Stand-in for Unity: UnityEngine.Rigidbody2D. No solver: the Engine moves it by its velocity, or to
// the MovePosition target, once a frame.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        internal Vector2 target;
        internal bool hasTarget;

        public Vector2 velocity { get; set; }

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void MovePosition(Vector2 position)
        {
            target = position;
            hasTarget = true;
        }
    }
}
