// Stand-in for Unity: UnityEngine.SceneManagement.SceneManager. A scene loads at the end of the
// frame it is asked for, from the builder the start registered with Engine.RegisterScene.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return new Scene(Engine.activeScene);
        }

        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(sceneName, null);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Engine.RequestLoad(sceneName, operation);
            return operation;
        }

        internal static void RaiseSceneLoaded(Scene scene)
        {
            sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        }

        internal static void ClearListeners()
        {
            sceneLoaded = null;
        }
    }
}
