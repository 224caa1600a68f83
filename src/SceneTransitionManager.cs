/*
 * Scene changes go through these wrappers so that the current scene's spawned objects are written
 * to UpdatedSceneData.json before the next scene loads and SceneSpawner respawns from that file.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTransitionManager : MonoBehaviour
{
    // Updated scene data manager
    public static void LoadScene(string sceneName)
    {
        UpdatedSceneDataBuilder.SaveCurrentSceneState(); // Save scene before switching
        Debug.Log("Saving scene info");
        SceneManager.LoadScene(sceneName);
    }

    public static AsyncOperation LoadSceneAsync(string sceneName)
    {
        UpdatedSceneDataBuilder.SaveCurrentSceneState();
        return SceneManager.LoadSceneAsync(sceneName);
    }
}
