// Stand-in for Unity: UnityEngine.Resources. Loads Resources/<path>.json under Application.dataPath.
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(Application.dataPath, "Resources", path + ".json");
            // Anything but a TextAsset gives null here; Unity loads other asset types too.
            if (typeof(T) != typeof(TextAsset) || !File.Exists(file))
            {
                return null;
            }
            return (T)(Object)new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
    }
}
