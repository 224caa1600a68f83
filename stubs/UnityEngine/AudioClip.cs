// Stand-in for Unity: UnityEngine.AudioClip; the start makes blank placeholders by name.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            objectName = name;
        }
    }
}
