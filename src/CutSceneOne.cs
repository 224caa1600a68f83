/*
 * Counts waitTime down by frame time and loads the scene named in sceneName once it reaches zero
 * or below.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CutSceneOne : MonoBehaviour
{
    public float waitTime;
    public string sceneName;
    void Update()
    {
        waitTime -= Time.deltaTime;
        if (waitTime <= 0)
        {
            SceneManager.LoadScene(sceneName);
        }
    }
}
