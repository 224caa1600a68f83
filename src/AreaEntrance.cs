/*
 * Spawn point: at Start, if its transitionName equals the name stored in SceneManagement, it moves
 * the player here, rebinds the camera and fades the screen in.
 */
using UnityEngine;

public class AreaEntrance : MonoBehaviour
{
    [SerializeField] private string transitionName;

    private void Start()
    {
        if (transitionName == Singleton<SceneManagement>.Instance.SceneTransitionName)
        {
            Singleton<PlayerStateManager>.Instance.transform.position = this.transform.position;

            Singleton<CameraController>.Instance.SetPlayerCameraFollow();
            Singleton<UIFade>.Instance.FadeToClear();
        }
    }
}
