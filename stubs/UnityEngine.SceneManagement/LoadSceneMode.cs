// Stand-in for Unity: UnityEngine.SceneManagement.LoadSceneMode.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }
}
