using System.Collections;
using UnityEngine;

/// <summary>
/// Exit trigger: when the player enters, it stores the transition name for the matching
/// AreaEntrance in the next scene, fades to black and then loads that scene, which saves this
/// scene's spawned objects first.
/// </summary>
public class AreaExit : MonoBehaviour
{
    [SerializeField] private string sceneToLoad;
    [SerializeField] private string sceneTransitionName;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Singleton<SceneManagement>.Instance.SetTransitionName(sceneTransitionName);
            StartCoroutine(LoadSceneRoutine());
        }
    }

    private IEnumerator LoadSceneRoutine()
    {
        yield return Singleton<UIFade>.Instance.FadeAndWait(1f);

        SceneTransitionManager.LoadScene(sceneToLoad);
    }
}
