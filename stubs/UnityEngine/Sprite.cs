// Stand-in for Unity: UnityEngine.Sprite; the start makes blank placeholders by name.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            objectName = name;
        }
    }
}
