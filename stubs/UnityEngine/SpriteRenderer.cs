// Stand-in for Unity: UnityEngine.SpriteRenderer. Nothing is drawn; the start's status shows it.
namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }
}
