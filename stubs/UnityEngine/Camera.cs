// Stand-in for Unity: UnityEngine.Camera, orthographic: the screen's centre is the camera's position.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Half the screen's height in world units.
        /// </summary>
        public float orthographicSize { get; set; } = 3f;

        public int pixelWidth { get; set; } = 800;

        public int pixelHeight { get; set; } = 600;

        /// <summary>
        /// The active camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = orthographicSize * 2f / pixelHeight;
            Vector3 centre = transform.position;
            return new Vector3(
                centre.x + (position.x - pixelWidth / 2f) * unitsPerPixel,
                centre.y + (position.y - pixelHeight / 2f) * unitsPerPixel,
                position.z);
        }
    }
}
