// Stand-in for Unity: UnityEngine.TextAsset, a text file from Resources.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }
}
