// Stand-in for Unity: UnityEngine.SceneManagement.Scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Only the name is kept, unlike Unity's Scene.
        /// </summary>
        public string name { get; }
    }
}
