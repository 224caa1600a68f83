// Stand-in for Unity: UnityEngine.UI.Image. Nothing is drawn; the start's status shows it.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }
}
